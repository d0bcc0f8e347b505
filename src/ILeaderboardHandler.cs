using Prinelix;
using Prinelix.Obfuscated.Users;
using System;
using System.Collections.Generic;

public interface ILeaderboardHandler
{
    /// Returns whether the handler is ready for submitting/downloading scores.
    bool Connected { get; }

    /// Requests to download all leaderboards. Once downloaded the LeaderboardDownloaded event fires to notify of a new leaderboard.
    void DownloadLeaderboards();

    /// Requests to download leaderboard entries for a specific leaderboard.
    void DownloadLeaderboardEntries(string leaderboardName);

    /// Requests to download the leaderboard entry for local user on a specific leaderboard.
    void DownloadLeaderboardEntryForUser(string leaderboardName);

    /// Submits a single score for the specified leaderboard.
    void SubmitScore(string leaderboardName, int score);

    /// Submits multiple scores at once, which may be ungrouped by leaderboard name.
    void SubmitScores(AccountUserStats stats);

    /// Event fired after a leaderboard is downloaded - does not contain entries.
    event Action<LeaderboardData> LeaderboardDownloaded;

    /// Event fired after a leaderboards entries are downloaded.
    event Action<IEnumerable<LeaderboardEntryData>> LeaderboardEntriesDownloaded;

    /// Event fired with the requested leaderboard entry for the local user.
    event Action<LeaderboardEntryData> LeaderboardEntryDownloadedForUser;
}
