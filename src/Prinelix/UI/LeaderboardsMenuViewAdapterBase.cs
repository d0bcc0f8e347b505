using System.Collections.Generic;

namespace Prinelix.UI
{
    /// <summary>
    /// The leaderboards menu view: one button per leaderboard, and the entries of the chosen one.
    /// </summary>
    public abstract class LeaderboardsMenuViewAdapterBase : ViewAdapterBase
    {
        public abstract IButtonViewAdapter BackButton { get; }

        /// <summary>
        /// The buttons made by CreateLeaderboardButton since the menu was last hidden.
        /// </summary>
        public abstract IEnumerable<ILeaderboardElement> LeaderboardButtons { get; }

        public abstract ILeaderboardElement CreateLeaderboardButton(LeaderboardData leaderboardData);

        /// <summary>
        /// Puts the view into its retrieving state for this leaderboard until the entries arrive.
        /// </summary>
        public abstract void SetLeaderboard(LeaderboardData leaderboardData);

        /// <summary>
        /// Replaces the shown entries; ranks follow the order given.
        /// </summary>
        public abstract void CreateLeaderboardEntries(IEnumerable<LeaderboardEntryData> leaderboardEntries);

        public abstract void SetUserLeaderboardEntry(LeaderboardEntryData leaderboardEntryData);
    }
}
