// Stand-in for Steamworks.SteamUtils (Steamworks.NET): the running app's id.
namespace Steamworks
{
    /// <summary>
    /// Utility queries.
    /// </summary>
    public static class SteamUtils
    {
        /// <summary>
        /// The app id from the SteamAppId environment variable or steam_appid.txt; 0 when neither is set.
        /// </summary>
        public static AppId_t GetAppID()
        {
            SteamState.RequireInitialized();
            return new AppId_t(SteamState.AppId);
        }
    }
}
