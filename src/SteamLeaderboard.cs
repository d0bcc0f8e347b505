/*
 * Keeps a fixed local list of Steam leaderboards by name and resolves each name to a Steam handle
 * on the first Update after Steam is initialized, and again after each DownloadLeaderboards call.
 * A board becomes usable only once its find result has arrived and set its Id and Valid flag.
 * Scores from AccountUserStats totals are then uploaded with the keep-best method, and downloads
 * fetch either the friends' entries or the local user's entry. Every Steam request is
 * asynchronous, so its CallResult is stored in a field or list until Steam answers. The result
 * handlers turn replies into LeaderboardData or LeaderboardEntryData and raise the matching
 * events.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Steamworks;

using Prinelix;
using Prinelix.Obfuscated.Users;

public static class GLeaderboardHandler
{
    /// <summary>
    /// Captured once, when GLeaderboardHandler is first used; Get returns that stored reference and
    /// does not read the singleton again.
    /// </summary>
    private static ILeaderboardHandler m_handler = Singleton<SteamLeaderboards>.Instance;
    public static ILeaderboardHandler Get()
    {
        return m_handler;
    }
}

public class LeaderboardNames
{
    /// <summary>
    /// Each value is sent to Steam by FindLeaderboard and later compared with the name Steam
    /// reports back, so it must match the leaderboard name configured on Steamworks exactly.
    /// </summary>
    public const string MOST_TIME_PLAYED = "MOST_TIME_PLAYED";
    public const string MOST_DAYS_SURVIVED = "MOST_DAYS_SURVIVED";
    public const string QUICKEST_ESCAPE = "QUICKEST_ESCAPE";
    public const string MOST_ISLANDS_HOPPED = "MOST_ISLANDS_HOPPED";
    public const string MOST_ISLANDS_EXPLORED = "MOST_ISLANDS_EXPLORED";
    public const string MOST_FISH_FISHED = "MOST_FISH_FISHED";
    public const string MOST_ANIMALS_KILLED = "MOST_ANIMALS_KILLED";
    public const string MOST_ANIMALS_TRAPPED = "MOST_ANIMALS_TRAPPED";
    public const string MOST_ITEMS_CRAFTED = "MOST_ITEMS_CRAFTED";
    public const string MOST_ITEMS_LOOTED = "MOST_ITEMS_LOOTED";
    public const string MOST_SHIPS_SCAVENGED = "MOST_SHIPS_SCAVENGED";
    public const string MOST_STATUS_EFFECTS = "MOST_STATUS_EFFECTS";
    public const string MOST_ISLANDS_CREATED = "MOST_ISLANDS_CREATED";
}

/// <summary>
/// Finds the Steam leaderboards, uploads scores to them (keeping the best score)
/// and downloads their entries. Values are always retrieved from Steam's servers.
/// </summary>
public class SteamLeaderboards : Singleton<SteamLeaderboards>, ILeaderboardHandler
{
    /// <summary>
    /// Unity rich-text prefix that colours the class name lime in console log lines.
    /// </summary>
    private static readonly string DEBUG_HEADER = string.Format("<color=lime>{0}::</color>", typeof(SteamLeaderboards).Name);

    /// <summary>
    /// An event that broadcasts when a leaderboard has been downloaded from Steam.
    /// </summary>
    public event Action<LeaderboardData> LeaderboardDownloaded;
    /// <summary>
    /// An event that broadcasts when leaderboard entries have been downloaded from Steam.
    /// </summary>
    public event Action<IEnumerable<LeaderboardEntryData>> LeaderboardEntriesDownloaded;
    /// <summary>
    /// An event that broadcasts when leaderboard entries have been downloaded,
    /// and from which one in the download is for the local user.
    /// </summary>
    public event Action<LeaderboardEntryData> LeaderboardEntryDownloadedForUser;

    /// <summary>
    /// Name is set when the list is built; Id and Valid keep their defaults (0 and false) until
    /// OnLeaderboardFindResult handles a reply for this name.
    /// </summary>
    private class SteamLeaderboard
    {
        public string Name;
        public ulong Id;
        public bool Valid;
    }

    /// <summary>
    /// One download call result shared by both download methods; each new download request replaces
    /// it with a new one.
    /// </summary>
    private CallResult<LeaderboardScoresDownloaded_t> _leaderboardScoresDownloadedCallResult;

    /// <summary>
    /// The thirteen boards the class can talk to. QUICKEST_ESCAPE is found like the others, but
    /// SubmitScores never submits a score to it.
    /// </summary>
    private List<SteamLeaderboard> _leaderboards = new List<SteamLeaderboard>()
    {
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_TIME_PLAYED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_DAYS_SURVIVED },
        new SteamLeaderboard() { Name = LeaderboardNames.QUICKEST_ESCAPE },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ISLANDS_HOPPED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ISLANDS_EXPLORED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_FISH_FISHED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ANIMALS_KILLED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ANIMALS_TRAPPED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ITEMS_CRAFTED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ITEMS_LOOTED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_SHIPS_SCAVENGED },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_STATUS_EFFECTS },
        new SteamLeaderboard() { Name = LeaderboardNames.MOST_ISLANDS_CREATED },
    };

    /// <summary>
    /// Starts true so the first Update after Steam initializes runs a find pass without any caller
    /// asking for it.
    /// </summary>
    private bool _leaderboardsRequested = true;

    /// <summary>
    /// Holds the pending find and upload call results of the current batch; each list is released
    /// and cleared before a new batch is added to it.
    /// </summary>
    private List<CallResult<LeaderboardFindResult_t>> _leaderboardFindResultCallResults = new List<CallResult<LeaderboardFindResult_t>>();
    private List<CallResult<LeaderboardScoreUploaded_t>> _leaderboardScoreUploadedCallResults = new List<CallResult<LeaderboardScoreUploaded_t>>();

    /// <summary>
    /// Reports true unconditionally, without checking whether Steam is initialized.
    /// </summary>
    bool ILeaderboardHandler.Connected
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Skips null, which SubmitScore returns when it refuses a score, so the list holds only
    /// requests that were actually sent.
    /// </summary>
    private void AddCallResult<T>(IList<CallResult<T>> callResults, CallResult<T> callResult)
        where T : struct
    {
        if (callResult != null)
            callResults.Add(callResult);
    }

    /// <summary>
    /// Disposes every call result and then empties the list, so results from the previous batch are
    /// dropped before new ones are added.
    /// </summary>
    private void ReleaseCallResults<T>(IList<CallResult<T>> callbacks)
        where T : struct
    {
        foreach (var cb in callbacks)
            cb.Dispose();

        callbacks.Clear();
    }

    /// <summary>
    /// Dropping all subscribers keeps destroyed listeners from being invoked or held by this
    /// object.
    /// </summary>
    protected override void OnDestroy()
    {
        LeaderboardDownloaded = null;
        LeaderboardEntriesDownloaded = null;
        LeaderboardEntryDownloadedForUser = null;

        base.OnDestroy();
    }

    private void Update()
    {
        if (!SteamManager.Instance.Initialized)
            return;

        // The flag is cleared after the pass, so each DownloadLeaderboards call causes exactly one
        // find pass, and only once Steam is initialized.
        if (_leaderboardsRequested)
        {
            Debug.Log(DEBUG_HEADER + " Requesting leaderboards...");
            FindLeaderboards();
            _leaderboardsRequested = false;
        }
    }

    #region SetGet

    /// <summary>
    /// Finds the leaderboards, caching each one the scores can then ge downloaded from these leaderboards.
    /// </summary>
    private void FindLeaderboards()
    {
        // Releasing first means a repeated find pass replaces the previous call results instead of
        // piling them up.
        ReleaseCallResults<LeaderboardFindResult_t>(_leaderboardFindResultCallResults);

        foreach (var board in _leaderboards)
        {
            AddCallResult(_leaderboardFindResultCallResults, FindLeaderboard(board.Name));
        }
    }

    /// <summary>
    /// Finds a specific leaderboard.
    /// </summary>
    /// <param name="leaderboardName">The name of the leaderboard to retrieve scores from.</param>
    private CallResult<LeaderboardFindResult_t> FindLeaderboard(string leaderboardName)
    {
        // Returns a call handle at once; the reply arrives later through the CallResult bound to
        // it and goes to OnLeaderboardFindResult.
        var handle = SteamUserStats.FindLeaderboard(leaderboardName);

        var result = CallResult<LeaderboardFindResult_t>.Create();

        result.Set(handle, OnLeaderboardFindResult);

        return result;
    }

    /// <summary>
    /// Requests leaderboards to be downloaded.
    /// </summary>
    public void DownloadLeaderboards()
    {
        // Only raises the flag; the find requests are sent on the next Update while Steam is
        // initialized.
        _leaderboardsRequested = true;
    }

    /// <summary>
    /// Downloads a leaderboard entry for the player.
    /// </summary>
    /// <param name="leaderboardName">The name of the leaderboard.</param>
    public void DownloadLeaderboardEntryForUser(string leaderboardName)
    {
        // Linear lookup by exact name; an unknown name logs an error and sends nothing.
        var leaderboard = _leaderboards.Find(l => l.Name == leaderboardName);
        if (leaderboard == null)
        {
            Debug.LogError(DEBUG_HEADER + string.Format("DownloadLeaderboardEntries: Leaderboard [{0}] not found locally.", leaderboardName));
            return;
        }

        // download the entry of the current user
        var users = new CSteamID[1] { SteamUser.GetSteamID() };
        // Asks for exactly one entry, the local user's (an array of one SteamID with count 1),
        // using the Id cached by the find pass.
        var handle = SteamUserStats.DownloadLeaderboardEntriesForUsers(new SteamLeaderboard_t(leaderboard.Id), users, 1);
        // The reply goes to OnLeaderboardScoresDownloadedForUser, which reads a single entry.
        _leaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create();
        _leaderboardScoresDownloadedCallResult.Set(handle, OnLeaderboardScoresDownloadedForUser);
    }

    /// <summary>
    /// Downloads leaderboard entries.
    /// </summary>
    /// <param name="leaderboardName">The name of the leaderboard.</param>
    public void DownloadLeaderboardEntries(string leaderboardName)
    {
        var leaderboard = _leaderboards.Find(l => l.Name == leaderboardName);
        if (leaderboard == null)
        {
            Debug.LogError(DEBUG_HEADER + string.Format("DownloadLeaderboardEntries: Leaderboard [{0}] not found locally.", leaderboardName));
            return;
        }

        // load the friends' entries of the specified leaderboard
        var handle = SteamUserStats.DownloadLeaderboardEntries(new SteamLeaderboard_t(leaderboard.Id), ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends, 0, 0);
        // The earlier pending download is disposed before its replacement is created.
        if (_leaderboardScoresDownloadedCallResult != null)
            _leaderboardScoresDownloadedCallResult.Dispose();
        _leaderboardScoresDownloadedCallResult = CallResult<LeaderboardScoresDownloaded_t>.Create();
        // The reply goes to OnLeaderboardScoresDownloaded, which raises the entries event and also
        // the user event when the local user appears among the entries.
        _leaderboardScoresDownloadedCallResult.Set(handle, OnLeaderboardScoresDownloaded);
    }

    /// <summary>
    /// Interface entry point; the returned call result is not stored here.
    /// </summary>
    void ILeaderboardHandler.SubmitScore(string leaderboardName, int score)
    {
        SubmitScore(leaderboardName, score);
    }

    /// <summary>
    /// Submits a score to a leaderboard.
    /// </summary>
    private CallResult<LeaderboardScoreUploaded_t> SubmitScore(string leaderboardName, int score)
    {
        var leaderboard = _leaderboards.Find(l => l.Name == leaderboardName);
        if (leaderboard == null)
        {
            Debug.LogError(DEBUG_HEADER + string.Format("SubmitScore: Leaderboard [{0}] not found locally.", leaderboardName));
            return null;
        }

        // Valid is set only in OnLeaderboardFindResult, so a submit made before that board's find
        // reply has arrived is refused.
        if (!leaderboard.Valid)
        {
            Debug.LogError(DEBUG_HEADER + string.Format("SubmitScore: Leaderboard [{0}] not valid. Does it exist on Steamworks?", leaderboardName));
            return null;
        }
        
        // Zero and negative scores are not uploaded; for example, a total of 0 fish fished sends
        // nothing to MOST_FISH_FISHED.
        if (score == 0 || score < 0)
        {
            Debug.Log(DEBUG_HEADER + string.Format("SubmitScore: Not submitting 0 score for leaderboard [{0}].", leaderboard.Name));
            return null;
        }

        Debug.Log(DEBUG_HEADER + string.Format(" Submitting score for leaderboard [{0}]...", leaderboard.Name));

        // KeepBest makes Steam keep the better of the stored and new score by the board's own sort
        // order, so on a board where higher is better a stored 40 stays when 25 is sent. Passing
        // null and 0 sends no extra detail values.
        var handle = SteamUserStats.UploadLeaderboardScore(new SteamLeaderboard_t(leaderboard.Id), ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, score, null, 0);
        var result = CallResult<LeaderboardScoreUploaded_t>.Create();
        // The caller must keep this call result until Steam answers; SubmitScores adds it to
        // _leaderboardScoreUploadedCallResults.
        result.Set(handle, OnLeaderboardScoreUploaded);

        return result;
    }

    /// <summary>
    /// Submits stats to all leaderboards.
    /// </summary>
    /// <param name="stats">The total stats to submit from.</param>
    public void SubmitScores(AccountUserStats stats)
    {
        // Drops the upload call results of the previous SubmitScores batch before starting a new
        // one.
        ReleaseCallResults<LeaderboardScoreUploaded_t>(_leaderboardScoreUploadedCallResults);

        Debug.Log(DEBUG_HEADER + " Submitting scores for all leaderboards...");

        // Only the total stats are uploaded, one to each board. A refused score returns null,
        // which AddCallResult skips.
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_TIME_PLAYED, stats.TotalStats.TimePlayed));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_DAYS_SURVIVED, stats.TotalStats.DaysSurvived));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ISLANDS_HOPPED, stats.TotalStats.IslandsHopped));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ISLANDS_EXPLORED, stats.TotalStats.IslandsExplored));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_FISH_FISHED, stats.TotalStats.FishFished));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ANIMALS_KILLED, stats.TotalStats.AnimalsKilled));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ANIMALS_TRAPPED, stats.TotalStats.AnimalsTrapped));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ITEMS_CRAFTED, stats.TotalStats.ItemsCrafted));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ITEMS_LOOTED, stats.TotalStats.ItemsLooted));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_SHIPS_SCAVENGED, stats.TotalStats.ShipsScavenged));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_STATUS_EFFECTS, stats.TotalStats.StatusEffects));
        AddCallResult(_leaderboardScoreUploadedCallResults, SubmitScore(LeaderboardNames.MOST_ISLANDS_CREATED, stats.TotalStats.IslandsCreated));
    }

    #endregion

    #region Results

    /// <summary>
    /// Called when a leaderboard is found.
    /// </summary>
    private void OnLeaderboardFindResult(LeaderboardFindResult_t result, bool failed)
    {
        // failed is set when the call itself could not complete; the result struct is not read in
        // that case.
        if (failed)
        {
            Debug.LogError(DEBUG_HEADER + "OnLeaderboardFindResult: Request failed.");
            return;
        }

        // A zero flag means Steam has no board with the requested name, so the local entry stays
        // invalid and submits to it keep being refused.
        if (result.m_bLeaderboardFound == 0)
        {
            Debug.LogError(DEBUG_HEADER + "OnLeaderboardFindResult: Leaderboard not found on remote.");
            return;
        }

        // set local data
        var name = SteamUserStats.GetLeaderboardName(result.m_hSteamLeaderboard);
        // Every find reply comes to this one handler and carries only the Steam handle, so the
        // name is read back from Steam to pick the matching local entry.
        var leaderboard = _leaderboards.Find(l => l.Name == name);
        if (leaderboard == null)
        {
            Debug.LogError(DEBUG_HEADER + string.Format("OnLeaderboardFindResult: Leaderboard [{0}] not found locally.", name));
            return;
        }

        leaderboard.Name = name;
        // The raw handle value is cached so later requests can rebuild a SteamLeaderboard_t from
        // it.
        leaderboard.Id = result.m_hSteamLeaderboard.m_SteamLeaderboard;

        if (!leaderboard.Valid)
            leaderboard.Valid = true;

        // Raised once per board that is found, carrying only its name and display type, with no
        // entries.
        var data = new LeaderboardData();
        data.Name = leaderboard.Name;
        data.DisplayType = GetLeaderboardDisplayType(SteamUserStats.GetLeaderboardDisplayType(result.m_hSteamLeaderboard));
        if (LeaderboardDownloaded != null)
            LeaderboardDownloaded(data);
    }

    /// <summary>
    /// Called when a score is uploaded to leaderboard.
    /// </summary>
    private void OnLeaderboardScoreUploaded(LeaderboardScoreUploaded_t result, bool failed)
    {
        if (failed)
        {
            Debug.LogError("SteamLeaderboards::OnLeaderboardScoreUploaded: Request failed.");
            return;
        }

        // A zero success flag logs the raw board handle, because the name is looked up only on
        // success.
        if (result.m_bSuccess == 0)
        {
            Debug.LogError(DEBUG_HEADER + "OnLeaderboardScoreUploaded: " + result.m_hSteamLeaderboard.m_SteamLeaderboard);
            return;
        }

        var name = SteamUserStats.GetLeaderboardName(result.m_hSteamLeaderboard);
        Debug.Log(DEBUG_HEADER + string.Format(" Uploaded score [{0}] to leaderboard [{1}].", result.m_nScore, name));
    }

    /// <summary>
    /// Called when scores are downloaded from Steam.
    /// </summary>
    private void OnLeaderboardScoresDownloaded(LeaderboardScoresDownloaded_t result, bool failed)
    {
        if (failed)
        {
            Debug.LogError(DEBUG_HEADER + "OnLeaderboardScoresDownloaded: Request failed.");
            return;
        }

        // An empty download still raises the entries event with an empty list, so listeners get an
        // answer; the user event is not raised.
        if (result.m_cEntryCount == 0)
        {
            Debug.Log(DEBUG_HEADER + string.Format("OnLeaderboardScoresDownloaded: No scores yet for leaderboard [{0}].", SteamUserStats.GetLeaderboardName(result.m_hSteamLeaderboard)));
            if (LeaderboardEntriesDownloaded != null)
                LeaderboardEntriesDownloaded(new List<LeaderboardEntryData>());
            return;
        }

        // Capacity is preset to the reported count; entries that fail to read are skipped, so the
        // list can end up shorter.
        var entries = new List<LeaderboardEntryData>(result.m_cEntryCount);
        LeaderboardEntry_t entry;
        for (int i = 0; i < result.m_cEntryCount; i++)
        {
            // Reads entry i, where i runs from 0 to count−1; null and 0 mean no detail values are
            // read.
            if (SteamUserStats.GetDownloadedLeaderboardEntry(result.m_hSteamLeaderboardEntries, i, out entry, null, 0))
            {
                var leaderboardData = new LeaderboardEntryData();
                // Rank is the entry's global rank, even though this download covers friends only.
                leaderboardData.Username = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser);
                leaderboardData.Rank = entry.m_nGlobalRank;
                leaderboardData.Value = entry.m_nScore;
                entries.Add(leaderboardData);

                // if local user, do get entry callback
                if (entry.m_steamIDUser == SteamUser.GetSteamID())
                {
                    // The local user's entry goes into the list and is also raised on its own
                    // through LeaderboardEntryDownloadedForUser.
                    Debug.Log(DEBUG_HEADER + "OnLeaderboardScoresDownloaded: Retrieved score for user.");
                    if (LeaderboardEntryDownloadedForUser != null)
                        LeaderboardEntryDownloadedForUser(leaderboardData);
                }
            }
        }

        // Raised once, after all entries have been read.
        if (LeaderboardEntriesDownloaded != null)
            LeaderboardEntriesDownloaded(entries);
    }

    /// <summary>
    /// The request asked for one user, so only entry 0 is read; zero entries means the user has no
    /// score yet, and no event is raised.
    /// </summary>
    private void OnLeaderboardScoresDownloadedForUser(LeaderboardScoresDownloaded_t result, bool failed)
    {
        LeaderboardEntry_t entry;
        if (failed)
        {
            Debug.LogError(DEBUG_HEADER + "OnLeaderboardScoresDownloadedForUser: Request failed.");
            return;
        }

        if (result.m_cEntryCount == 0)
        {
            Debug.Log(DEBUG_HEADER + string.Format("OnLeaderboardScoresDownloadedForUser: No scores yet for leaderboard [{0}].", SteamUserStats.GetLeaderboardName(result.m_hSteamLeaderboard)));
            return;
        }

        if (SteamUserStats.GetDownloadedLeaderboardEntry(result.m_hSteamLeaderboardEntries, 0, out entry, null, 0))
        {
            var leaderboardData = new LeaderboardEntryData();
            leaderboardData.Username = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser);
            leaderboardData.Rank = entry.m_nGlobalRank;
            leaderboardData.Value = entry.m_nScore;
            if (LeaderboardEntryDownloadedForUser != null)
                LeaderboardEntryDownloadedForUser(leaderboardData);
        }
    }

    #endregion

    /// <summary>
    /// Converts a Steam display type into a Prinelix display type.
    /// </summary>
    /// <param name="type">The Steam display type.</param>
    private Prinelix.ELeaderboardDisplayType GetLeaderboardDisplayType(Steamworks.ELeaderboardDisplayType type)
    {
        // Steam's seconds and milliseconds types both map to Seconds, so that distinction is lost;
        // Numeric and any other value map to Numeric.
        switch (type)
        {
            case Steamworks.ELeaderboardDisplayType.k_ELeaderboardDisplayTypeTimeSeconds:
            case Steamworks.ELeaderboardDisplayType.k_ELeaderboardDisplayTypeTimeMilliSeconds:
                return Prinelix.ELeaderboardDisplayType.Seconds;

            case Steamworks.ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric:
            default:
                return Prinelix.ELeaderboardDisplayType.Numeric;
        }
    }
}
