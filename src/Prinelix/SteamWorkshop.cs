/*
 * Fetches the Steam Workshop items that the current user subscribes to for this app, and hands
 * them to listeners as installed folder paths with tags. RequestUserContent sends at most one
 * query at a time. The query's result arrives through a CallResult, which Steam dispatches when
 * SteamManager runs callbacks in Update. OnSteamUGCQueryCompleted then turns each returned item
 * into a LoadedContent through LoadContent. A received list is cached and replayed to later
 * requests, while a failed query clears the request flag so a later call can retry.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

namespace Prinelix
{
    public static class SteamWorkshopTags
    {
        public static string LOCALIZATION = "Localization";
        public static string MAPS = "Maps";
    }

    /// <inheritdoc cref="IUserContentProvider"/>
    public class SteamWorkshop : Singleton<SteamWorkshop>, IUserContentProvider
    {
        static readonly string DEBUG_HEADER = $"<color=lime>{nameof(SteamWorkshop)}::</color>";

        CallResult<SteamUGCQueryCompleted_t> m_ugcQueryResult;
        List<LoadedContent> m_content;
        bool m_requested;
        bool m_received;

        /// <inheritdoc cref="IUserContentProvider.LoadedUserContent"/>
        public event System.Action<LoadedContentArgs> LoadedUserContent;

        /// <inheritdoc cref="Singleton{T}.OnDestroy"/>
        protected override void OnDestroy()
        {
            LoadedUserContent = null;
            base.OnDestroy();
        }

        /// <inheritdoc cref="IUserContentProvider.RequestUserContent"/>
        public void RequestUserContent()
        {
            if (!SteamManager.Instance.Initialized)
                return;

            // There are three outcomes: cached content is replayed synchronously, a first call
            // starts the query, and a call made while a query is in flight does nothing, because
            // listeners get the result when it completes.
            if (m_received)
            {
                LoadedUserContent?.Invoke(new LoadedContentArgs { LoadedContent = m_content });
            }
            else if (!m_requested)
            {
                GetSubscribedContent();
                m_requested = true;
            }
        }

        /// <summary>
        /// Queries the UGC.
        /// </summary>
        void GetSubscribedContent()
        {
            // Asks for page 1 of the user's subscribed items for this app, oldest first.
            var queryHandle = SteamUGC.CreateQueryUserUGCRequest(SteamUser.GetSteamID().GetAccountID(), EUserUGCList.k_EUserUGCList_Subscribed,
                EUGCMatchingUGCType.k_EUGCMatchingUGCType_Items, EUserUGCListSortOrder.k_EUserUGCListSortOrder_CreationOrderAsc, new AppId_t(0),
                SteamUtils.GetAppID(), 1);
            var ugcResult = SteamUGC.SendQueryUGCRequest(queryHandle);

            // The previous CallResult is disposed before a new one is created, so only the newest
            // query is wired to the completion handler.
            if (m_ugcQueryResult != null) { m_ugcQueryResult.Dispose(); }
            m_ugcQueryResult = CallResult<SteamUGCQueryCompleted_t>.Create();
            m_ugcQueryResult.Set(ugcResult, OnSteamUGCQueryCompleted);

            Debug.Log($"{DEBUG_HEADER} Requesting UGC..");
        }

        /// <summary>
        /// Raised when the UGC query has finished.
        /// </summary>
        /// <param name="result">The result data.</param>
        /// <param name="failed">Whether the query failed.</param>
        void OnSteamUGCQueryCompleted(SteamUGCQueryCompleted_t result, bool failed)
        {
            if (failed)
            {
                Debug.LogError($"{DEBUG_HEADER}OnSteamUGCQueryCompleted: Query failed.");
                m_requested = false;
                return;
            }

            m_content = new List<LoadedContent>();
            SteamUGCDetails_t details;
            // Items whose details can't be read, or that LoadContent rejects, are skipped. The
            // list can therefore be shorter than the returned count, or empty.
            for (int i = 0; i < result.m_unNumResultsReturned; i++)
            {
                if (SteamUGC.GetQueryUGCResult(result.m_handle, (uint)i, out details))
                {
                    var content = LoadContent(details);
                    if (content != null)
                        m_content.Add(content);
                }
            }

            LoadedUserContent?.Invoke(new LoadedContentArgs { LoadedContent = m_content });
            SteamUGC.ReleaseQueryUGCRequest(result.m_handle);

            // This is set after listeners run. A listener that calls RequestUserContent from its
            // handler finds m_requested still set and m_received still clear, so nothing is
            // triggered.
            m_received = true;
        }

        /// <summary>
        /// Loads the user's content descriptor with the specififed details.
        /// </summary>
        /// <param name="details">The details to be loaded.</param>
        /// <returns>A user content descriptor.</returns>
        LoadedContent LoadContent(SteamUGCDetails_t details)
        {
            var publishID = details.m_nPublishedFileId;
            var itemState = SteamUGC.GetItemState(publishID);
            
            if(!((EItemState)itemState).HasFlag(EItemState.k_EItemStateInstalled))
            {
                Debug.Log($"{DEBUG_HEADER}{string.Format("{0} is not installed.", details.m_rgchTitle)}");
                return null;
            }

            // Reads the item's installed folder path into a buffer of up to 2048 characters.
            if (!SteamUGC.GetItemInstallInfo(publishID, out var size, out var path, 2048, out var crc))
            {
                Debug.Log($"{DEBUG_HEADER}{string.Format("{0} is not installed or contains no content.", details.m_rgchTitle)}");
                return null;
            }

            var content = new LoadedContent()
            {
                Path = path
            };

            if (!string.IsNullOrEmpty(details.m_rgchTags))
            {
                // Splits on commas only, so "Maps,Localization" gives two tags, while "Maps,
                // Localization" keeps a leading space on the second. Items without tags leave Tags
                // unset.
                content.Tags = details.m_rgchTags.Split(',');
            }

            return content;
        }
    }
}
