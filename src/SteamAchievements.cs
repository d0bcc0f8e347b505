using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using Prinelix;
using Prinelix.Events;
using Prinelix.Obfuscated.Users;

/// <summary>
/// Requests, submits and stores Steam stats and achievements.
/// </summary>
public class SteamAchievements : Singleton<SteamAchievements>
{
    private static readonly string DEBUG_HEADER = string.Format("<color=lime>{0}::</color>", typeof(SteamAchievements).Name);

    /// <summary>
    /// An event that broadcasts when Steam stats have been received from Steamworks.
    /// </summary>
    public event EmptyEventHandler StatsReceived;

    protected void OnStatsReceived()
    {
        if (StatsReceived == null)
            return;

        StatsReceived();
    }

    /// <summary>
    /// Local mirror of one achievement's unlocked state, used to skip repeat SetAchievement calls.
    /// It starts false and is overwritten from Steam once stats arrive.
    /// </summary>
    private class Achievement
    {
        public EAchievement Id;
        public bool Achieved;

        public Achievement(EAchievement achievementID)
        {
            Id = achievementID;
            Achieved = false;
        }
    };

    // Game Identifier
    private CGameID _gameId;

    // Did we get the stats from Steam?
    private bool _statsRequested = false;
    // Are stats valid?
    private bool _statsValid = false;

    // Should we store stats this frame?
    private bool _storeStats = false;

    // Callbacks
    private Callback<UserStatsReceived_t> _userStatsReceived;
    private Callback<UserStatsStored_t> _userStatsStored;
    private Callback<UserAchievementStored_t> _userAchievementStored;

    // All achievements
    private List<Achievement> _achievements;

    /// <summary>
    /// Without an initialized Steam client nothing is set up, so _achievements stays null. Update
    /// also bails out in that case, but an unlock event would then hit a null list.
    /// </summary>
    private void Awake()
    {
        if (!SteamManager.Instance.Initialized)
            return;

        // Cache the GameID for use in the Callbacks
        _gameId = new CGameID(SteamUtils.GetAppID());

        // These callback handles must stay referenced in fields. If they were collected,
        // Steamworks.NET would stop dispatching the results.
        _userStatsReceived   = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        _userStatsStored     = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        _userAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        _achievements = new List<Achievement>();

        // populate from EAchievements
        var names = System.Enum.GetNames(typeof(EAchievement));
        // One entry per name in EAchievement. If an enum value has aliases, Parse yields the same
        // id more than once, and Find then only ever updates the first entry.
        for (int i = 0; i < names.Length; i++)
        {
            EAchievement id = (EAchievement)System.Enum.Parse(typeof(EAchievement), names[i]);
            _achievements.Add(new Achievement(id));
        }

        EventManager.AddListener<AchievementUnlockEvent>(EventManager_AchievementUnlock);
    }

    protected override void OnDestroy()
    {
        EventManager.RemoveListener<AchievementUnlockEvent>(EventManager_AchievementUnlock);

        StatsReceived = null;

        base.OnDestroy();
    }

    private void EventManager_AchievementUnlock(AchievementUnlockEvent e)
    {
        if (!e.Valid)
            return;

        UnlockAchievement(e.Achievement);
    }

    /// <summary>
    /// Requesting stats is retried every frame until Steam accepts the request. Nothing is stored
    /// before the stats are valid, because Steam rejects writes made before its current stats have
    /// loaded.
    /// </summary>
    private void Update()
    {
        if (!SteamManager.Instance.Initialized)
            return;

        if (!_statsRequested)
            _statsRequested = RequestStats();

        if (!_statsValid)
            return;

        // Storing is deferred to here so several SetStat or SetAchievement calls in one frame go
        // out in a single StoreStats call.
        if (_storeStats)
            StoreStats();
    }

    /// <summary>
    /// Request stats from Steam.
    /// </summary>
    public bool RequestStats()
    {
        Debug.Log(string.Format(DEBUG_HEADER + " Requesting stats and achievements..."));
        return SteamUserStats.RequestCurrentStats();
    }

    /// <summary>
    /// Submits account user stats via setting stats to Steam. StoreStats must be performed afterward.
    /// </summary>
    /// <param name="stats">The stats to submit.</param>
    public void SubmitStats(AccountUserStats stats, bool immediate = false)
    {
        if (!_statsValid)
            return;

        // Session stats
        SteamUserStats.SetStat("TIME_PLAYED_SESSION", stats.SessionStats.TimePlayed);
        SteamUserStats.SetStat("DAYS_SURVIVED_SESSION", stats.SessionStats.DaysSurvived);
        SteamUserStats.SetStat("ISLANDS_HOPPED", stats.SessionStats.IslandsHopped);
        SteamUserStats.SetStat("ISLANDS_EXPLORED", stats.SessionStats.IslandsExplored);
        SteamUserStats.SetStat("FISH_FISHED", stats.SessionStats.FishFished);
        SteamUserStats.SetStat("ANIMALS_KILLED", stats.SessionStats.AnimalsKilled);
        SteamUserStats.SetStat("ANIMALS_TRAPPED", stats.SessionStats.AnimalsTrapped);
        SteamUserStats.SetStat("ITEMS_CRAFTED", stats.SessionStats.ItemsCrafted);
        SteamUserStats.SetStat("ITEMS_LOOTED", stats.SessionStats.ItemsLooted);
        SteamUserStats.SetStat("SHIPS_SCAVENGED", stats.SessionStats.ShipsScavenged);
        SteamUserStats.SetStat("STATUS_EFFECTS", stats.SessionStats.StatusEffects);
        SteamUserStats.SetStat("ISLANDS_INSERTED", stats.SessionStats.IslandsInserted);
        SteamUserStats.SetStat("ISLANDS_CREATED", stats.SessionStats.IslandsCreated);

        // Total stats
        SteamUserStats.SetStat("TIME_PLAYED_TOTAL", stats.TotalStats.TimePlayed);
        SteamUserStats.SetStat("DAYS_SURVIVED_TOTAL", stats.TotalStats.DaysSurvived);

        // Stats are always written even when unchanged. Steam only keeps them once StoreStats
        // succeeds.
        _storeStats = true;

        if (immediate)
            StoreStats();
    }

    /// <summary>
    /// Stores Steam stats
    /// </summary>
    public void StoreStats()
    {
        Debug.Log(string.Format(DEBUG_HEADER + " Storing stats..."));
        var result = SteamUserStats.StoreStats();

        // only store stats once. Terrific pun, I know.
        _storeStats = !result;
    }

    /// <summary>
    /// Unlocks an achievement
    /// </summary>
    public void UnlockAchievement(EAchievement achId)
    {
        var achievement = _achievements.Find(a => a.Id == achId);
        if (achievement != null && !achievement.Achieved)
        {
            SteamUserStats.SetAchievement(achievement.Id.ToString());
            achievement.Achieved = true;

            // store stats
            _storeStats = true;
        }
    }

    /// <summary>
    /// Called when stats are received from Steam.
    /// </summary>
    private void OnUserStatsReceived(UserStatsReceived_t callback)
    {
        if (!SteamManager.Instance.Initialized)
            return;

        // refresh
        if (callback.m_nGameID == (ulong)_gameId)
        {
            if (callback.m_eResult == EResult.k_EResultOK)
            {
                Debug.Log(DEBUG_HEADER + " Received stats and achievements.");
                _statsValid = true;

                // get achievements
                foreach (Achievement ach in _achievements)
                {
                    // Overwrites the local flag with the server state. A failed lookup is only
                    // logged, and the flag keeps whatever the out parameter produced.
                    if (!SteamUserStats.GetAchievement(ach.Id.ToString(), out ach.Achieved))
                    {
                        Debug.LogWarning(DEBUG_HEADER + string.Format(" GetAchievement failed for achievement '{0}'.", ach.Id));
                    }
                }

                // Stats received. Raise the event.
                OnStatsReceived();
            }
            else
            {
                Debug.LogError(DEBUG_HEADER + "  Request stats failed.\n" + callback.m_eResult);
            }
        }
    }

    /// <summary>
    /// Called when stats are actually sent to Steam.
    /// </summary>
    private void OnUserStatsStored(UserStatsStored_t callback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if (callback.m_nGameID == (ulong)_gameId)
        {
            if (callback.m_eResult == EResult.k_EResultOK)
            {
                Debug.Log(DEBUG_HEADER + " Stats stored.");
            }
            else if (callback.m_eResult == EResult.k_EResultInvalidParam)
            {
                // one or more stats are invalid - reload stats
                Debug.LogWarning(DEBUG_HEADER + " Some stats failed to validate.");
                // A validation failure means Steam discarded the staged values. Replaying a
                // successful receive re-reads the achievement state and raises StatsReceived
                // again. It does not issue a new network request.
                UserStatsReceived_t pCallback = new UserStatsReceived_t();
                pCallback.m_eResult = EResult.k_EResultOK;
                pCallback.m_nGameID = (ulong)_gameId;
                OnUserStatsReceived(pCallback);
            }
            else
            {
                Debug.LogError(DEBUG_HEADER + " Failed to store stats.\n" + callback.m_eResult);
            }
        }
    }

    /// <summary>
    /// Called when an achievement has been stored on Steam.
    /// </summary>
    private void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if (pCallback.m_nGameID == (ulong)_gameId)
        {
            // A max progress of zero marks a full unlock. Any other value is an incremental
            // progress notification, for example (3,10).
            if (pCallback.m_nMaxProgress == 0)
            {
                Debug.Log(DEBUG_HEADER + " <color=green>Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!</color>");
            }
            else
            {
                Debug.Log(DEBUG_HEADER + " <color=cyan>Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")</color>");
            }
        }
    }
}
