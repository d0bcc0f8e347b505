/*
 * Plain value structs: a leaderboard's name and display type, plus one entry's user, rank and
 * value.
 */
namespace Prinelix {
	public struct LeaderboardData {
		public string Name;
		public ELeaderboardDisplayType DisplayType;
	}

	public struct LeaderboardEntryData {
		public string Username;
		public int Rank;
		public int Value;
	}
}
