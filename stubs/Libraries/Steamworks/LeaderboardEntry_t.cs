// Stand-in for Steamworks.LeaderboardEntry_t (Steamworks.NET): one downloaded leaderboard entry.
namespace Steamworks
{
    /// <summary>One leaderboard entry.</summary>
    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }
}
