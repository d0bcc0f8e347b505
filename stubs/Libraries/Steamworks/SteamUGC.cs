// Stand-in for Steamworks.SteamUGC (Steamworks.NET): workshop queries, which have no server and fail.
namespace Steamworks
{
    /// <summary>
    /// Workshop (user generated content) queries. Without Steam's servers a sent query completes as
    /// an I/O failure with no results, and no item is subscribed or installed.
    /// </summary>
    public static class SteamUGC
    {
        private static ulong _nextQuery;

        /// <summary>
        /// Creates a query of a user's items.
        /// </summary>
        public static UGCQueryHandle_t CreateQueryUserUGCRequest(AccountID_t unAccountID, EUserUGCList eListType, EUGCMatchingUGCType eMatchingUGCType, EUserUGCListSortOrder eSortOrder, AppId_t nCreatorAppID, AppId_t nConsumerAppID, uint unPage)
        {
            SteamState.RequireInitialized();
            return new UGCQueryHandle_t(++_nextQuery);
        }

        /// <summary>
        /// Sends a query; the result arrives as an I/O failure with no results.
        /// </summary>
        public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle)
        {
            SteamState.RequireInitialized();
            return CallbackDispatcher.Complete(new SteamUGCQueryCompleted_t { m_handle = handle, m_unNumResultsReturned = 0 }, true);
        }

        /// <summary>
        /// Reads one result of a query. Queries return none, so this fails.
        /// </summary>
        public static bool GetQueryUGCResult(UGCQueryHandle_t handle, uint index, out SteamUGCDetails_t pDetails)
        {
            SteamState.RequireInitialized();
            pDetails = default;
            return false;
        }

        /// <summary>
        /// Releases a query.
        /// </summary>
        public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle)
        {
            SteamState.RequireInitialized();
            return handle.m_UGCQueryHandle != 0 && handle.m_UGCQueryHandle <= _nextQuery;
        }

        /// <summary>
        /// The state flags of an item: none, as nothing is subscribed.
        /// </summary>
        public static uint GetItemState(PublishedFileId_t nPublishedFileID)
        {
            SteamState.RequireInitialized();
            return 0u;
        }

        /// <summary>
        /// Where an installed item lies. Nothing is installed, so this fails.
        /// </summary>
        public static bool GetItemInstallInfo(PublishedFileId_t nPublishedFileID, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
        {
            SteamState.RequireInitialized();
            punSizeOnDisk = 0;
            pchFolder = string.Empty;
            punTimeStamp = 0;
            return false;
        }
    }
}
