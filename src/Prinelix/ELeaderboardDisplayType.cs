/*
 * Says whether a leaderboard value shows as a number or as seconds.
 */
namespace Prinelix
{
    public enum ELeaderboardDisplayType : int
    {
        Numeric = 0,
        Seconds = 1,
    }
}
