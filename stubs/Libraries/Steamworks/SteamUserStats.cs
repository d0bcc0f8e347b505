// Stand-in for Steamworks.SteamUserStats (Steamworks.NET): stats and achievements in memory; leaderboards without a server.
namespace Steamworks
{
    /// <summary>
    /// Stats and achievements of the local user, kept in memory for this run (any name is accepted,
    /// as there is no schema). Leaderboards need Steam's servers, which are not there: each call's
    /// result arrives at the next <see cref="SteamAPI.RunCallbacks"/> as an I/O failure.
    /// </summary>
    public static class SteamUserStats
    {
        /// <summary>
        /// Asks for the user's stats; <see cref="UserStatsReceived_t"/> (OK) follows at the next RunCallbacks.
        /// </summary>
        public static bool RequestCurrentStats()
        {
            SteamState.RequireInitialized();
            var received = new UserStatsReceived_t { m_nGameID = SteamState.AppId, m_eResult = EResult.k_EResultOK };
            CallbackDispatcher.Broadcast(received, () => SteamState.StatsLoaded = true);
            return true;
        }

        /// <summary>
        /// Sets a stat. Fails until the stats have been received.
        /// </summary>
        public static bool SetStat(string pchName, int nData)
        {
            SteamState.RequireInitialized();
            if (!SteamState.StatsLoaded || string.IsNullOrEmpty(pchName))
                return false;

            SteamState.Stats[pchName] = nData;
            return true;
        }

        /// <summary>
        /// Reads whether an achievement is unlocked. Fails until the stats have been received.
        /// </summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            SteamState.RequireInitialized();
            pbAchieved = false;
            if (!SteamState.StatsLoaded || string.IsNullOrEmpty(pchName))
                return false;

            SteamState.Achievements.TryGetValue(pchName, out pbAchieved);
            return true;
        }

        /// <summary>
        /// Unlocks an achievement. Fails until the stats have been received.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            SteamState.RequireInitialized();
            if (!SteamState.StatsLoaded || string.IsNullOrEmpty(pchName))
                return false;

            if (!SteamState.Achievements.TryGetValue(pchName, out bool achieved) || !achieved)
            {
                SteamState.Achievements[pchName] = true;
                if (!SteamState.UnstoredAchievements.Contains(pchName))
                    SteamState.UnstoredAchievements.Add(pchName);
            }

            return true;
        }

        /// <summary>
        /// Stores the stats (in memory). <see cref="UserStatsStored_t"/> follows, and one
        /// <see cref="UserAchievementStored_t"/> for each achievement unlocked since the last store.
        /// Fails until the stats have been received.
        /// </summary>
        public static bool StoreStats()
        {
            SteamState.RequireInitialized();
            if (!SteamState.StatsLoaded)
                return false;

            ulong gameId = SteamState.AppId;
            CallbackDispatcher.Broadcast(new UserStatsStored_t { m_nGameID = gameId, m_eResult = EResult.k_EResultOK });
            foreach (string name in SteamState.UnstoredAchievements)
            {
                CallbackDispatcher.Broadcast(new UserAchievementStored_t
                {
                    m_nGameID = gameId,
                    m_rgchAchievementName = name,
                    m_nCurProgress = 0,
                    m_nMaxProgress = 0,
                });
            }

            SteamState.UnstoredAchievements.Clear();
            return true;
        }

        /// <summary>
        /// Looks a leaderboard up on the server; the result arrives as an I/O failure.
        /// </summary>
        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            SteamState.RequireInitialized();
            return CallbackDispatcher.Complete(new LeaderboardFindResult_t { m_bLeaderboardFound = 0 }, true);
        }

        /// <summary>
        /// The name of a found leaderboard. None is ever found, so this is empty.
        /// </summary>
        public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard)
        {
            SteamState.RequireInitialized();
            return string.Empty;
        }

        /// <summary>
        /// The display type of a found leaderboard. None is ever found, so this is None.
        /// </summary>
        public static ELeaderboardDisplayType GetLeaderboardDisplayType(SteamLeaderboard_t hSteamLeaderboard)
        {
            SteamState.RequireInitialized();
            return ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNone;
        }

        /// <summary>
        /// Uploads a score; the result arrives as an I/O failure with <c>m_bSuccess = 0</c>.
        /// </summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            SteamState.RequireInitialized();
            var result = new LeaderboardScoreUploaded_t { m_bSuccess = 0, m_hSteamLeaderboard = hSteamLeaderboard, m_nScore = nScore };
            return CallbackDispatcher.Complete(result, true);
        }

        /// <summary>
        /// Downloads a range of entries; the result arrives as an I/O failure with no entries.
        /// </summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            SteamState.RequireInitialized();
            return CallbackDispatcher.Complete(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_cEntryCount = 0 }, true);
        }

        /// <summary>
        /// Downloads the entries of the given users; the result arrives as an I/O failure with no entries.
        /// </summary>
        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers)
        {
            SteamState.RequireInitialized();
            return CallbackDispatcher.Complete(new LeaderboardScoresDownloaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_cEntryCount = 0 }, true);
        }

        /// <summary>
        /// Reads one downloaded entry. No entries are ever downloaded, so this fails.
        /// </summary>
        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            SteamState.RequireInitialized();
            pLeaderboardEntry = default;
            return false;
        }
    }
}
