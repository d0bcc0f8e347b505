/*
 * Keeps one persistent listener that turns game events into account stat updates and writes them
 * out. Awake registers the first instance, keeps it across scene loads and subscribes to quit,
 * pre-save and scene-load events, while any later instance destroys itself. Loading certain scenes
 * hooks the cartographer's world-applied event or the map editor's save event; each handler bumps
 * a session counter and saves. Saving writes session stats and rebased totals to prefs, and the
 * pre-save hook also pushes the totals to the achievement and leaderboard handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;
using Prinelix.Obfuscated.Serialization;
using Prinelix.UI;
using Prinelix.UI.MapEditor;
using Prinelix.Utilities;

namespace Prinelix.Obfuscated.Users
{
    public class RemoteStatsEventsListener : MonoBehaviour
    {
        /// <summary>
        /// Holds the first instance; Awake uses it to reject duplicates and OnDestroy to decide who
        /// unsubscribes.
        /// </summary>
        static RemoteStatsEventsListener _Instance;

        #region ––– MonoBehaviours –––

        private void Awake()
        {
            if (_Instance != null)
            {
                // A duplicate is destroyed and returns before subscribing, so each event handler
                // is attached only once.
                BravaNia.Destroy(gameObject);
                return;
            }

            _Instance = this;
            // The object survives scene loads, so the subscriptions made here last for the whole
            // session.
            DontDestroyOnLoad(gameObject);

            Game.Quitting += Game_Quitting;
            SaveManager.PreSave += SaveManager_PreSave;
            SceneManager.sceneLoaded += SceneManager_SceneLoaded;
        }

        private void OnDestroy()
        {
            // Only the registered instance unsubscribes, because duplicates never subscribed in
            // Awake.
            if (_Instance != this)
            {
                return;
            }

            SceneManager.sceneLoaded -= SceneManager_SceneLoaded;
            SaveManager.PreSave -= SaveManager_PreSave;
            Game.Quitting -= Game_Quitting;

            _Instance = null;
        }

        /// <summary>
        /// Odin's Button attribute puts this method on an inspector button so it can be run by
        /// hand.
        /// </summary>
        [Button]
        static void SaveStats()
        {
            SaveSessionStats();
            SaveGlobalStats();
        }

        [Button]
        static void SaveAndPushStats()
        {
            SaveStats();
            PushGlobalStatsToRemotes();
        }

        #endregion

        #region ––– Callbacks –––

        /// <summary>
        /// Each save request first writes both stat sets and then pushes the totals to the remotes.
        /// </summary>
        private void SaveManager_PreSave()
        {
            SaveAndPushStats();
        }

        private void Game_Quitting()
        {
        }

        private void SceneManager_SceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // In the build index 1 scene the cartographer presenter is found and its world-applied
            // event is hooked.
            if (scene.buildIndex == 1)
            {
                var cartographer = FindObjectOfType<CartographerMenuPresenter>();
                cartographer.WorldApplied += Cartographer_WorldApplied;
                return;
            }

            if (scene.buildIndex == 4)
            {
                var mapEditorSavePresenter = FindObjectOfType<MapEditorSaveMenuPresenter>();
                mapEditorSavePresenter.Saved += MapEditorSaveMenuPresenter_Saved;
                return;
            }
        }

        private void Cartographer_WorldApplied(CartographerMenuPresenter sender, CartographerEventArgs args)
        {
            int inserted = args.MapsInserted;

            // Insert island into player's local stats stream

            var stats = Obfuscated.Users.AccountUsers.Get().GetUserStats();

            // Adds the number of maps the event reports, e.g. 3 inserted maps raise the count by
            // 3.
            stats.SessionStats.IslandsInserted += inserted;

            SaveStats();
        }

        private void MapEditorSaveMenuPresenter_Saved()
        {
            var stats = Obfuscated.Users.AccountUsers.Get().GetUserStats();

            stats.SessionStats.IslandsCreated++;

            SaveStats();
        }

        #endregion

        #region ––– Static Interface ––

        public static void SaveSessionStats()
        {
            var stats = Obfuscated.Users.AccountUsers.Get().GetUserStats();

            // Days and play time are read only while a new or loaded game is played; otherwise the
            // stored values are saved unchanged.
            if (Game.State == GameState.NewGame_Create || Game.State == GameState.LoadGame)
            {
                stats.SessionStats.DaysSurvived = GameCalendar.Instance.DaysElapsed;
                // FloorToInt drops the fraction, so a session duration of 125.9 is stored as 125.
                stats.SessionStats.TimePlayed = Mathf.FloorToInt(GameTime.Instance.SessionDuration);
            }

            // Session and total stats are written under two different prefs keys.
            SavingUtilities.SaveToPrefs("__aus_s", stats.SessionStats);

            Debug.Log("Saved session stats.");
        }

        public static void SaveGlobalStats()
        {
            var stats = Obfuscated.Users.AccountUsers.Get().GetUserStats();
            // Rebase runs on the stats before TotalStats is read, here and also before pushing.
            stats.Rebase();

            SavingUtilities.SaveToPrefs("__aus_t", stats.TotalStats);

            Debug.Log("Saved global stats.");
        }

        /// <summary>
        /// The immediate flag is passed only to SubmitStats; leaderboard submission does not take
        /// it.
        /// </summary>
        public static void PushGlobalStatsToRemotes(bool immediate = false)
        {
            var stats = Obfuscated.Users.AccountUsers.Get().GetUserStats();
            stats.Rebase();

            SteamAchievements.Instance.SubmitStats(stats, immediate);
            GLeaderboardHandler.Get().SubmitScores(stats);

            Debug.Log("Pushed global stats to remotes.");
        }

        #endregion
    }
}
