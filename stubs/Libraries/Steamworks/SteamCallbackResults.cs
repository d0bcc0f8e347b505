// Stand-in for the Steamworks.NET callback and call-result structs the game reads.
namespace Steamworks
{
    /// <summary>The user's stats have arrived.</summary>
    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    /// <summary>The user's stats have been stored.</summary>
    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    /// <summary>An achievement has been stored; a max progress of 0 means it was unlocked.</summary>
    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    /// <summary>The result of <see cref="SteamUserStats.FindLeaderboard"/>.</summary>
    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    /// <summary>The result of <see cref="SteamUserStats.UploadLeaderboardScore"/>.</summary>
    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public int m_nScore;
    }

    /// <summary>The result of a leaderboard entries download.</summary>
    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    /// <summary>The result of <see cref="SteamUGC.SendQueryUGCRequest"/>.</summary>
    public struct SteamUGCQueryCompleted_t
    {
        public UGCQueryHandle_t m_handle;
        public uint m_unNumResultsReturned;
    }
}
