/*
 * Connects the player to a wrist watch built from two parts. A 2D view adapter renders the watch
 * UI through its camera, and a 3D screen adapter displays that texture with a backlight. SetPlayer
 * has to run before Initialize, because Initialize reads the player's gender and the later
 * handlers use the player's input, statistics and UI. The character's arm events open and close
 * the watch, and sunset events switch the backlight. Each frame, Update runs a health timer that
 * raises notification events more often as health drops.
 */
using Prinelix.UI;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    /// <summary>
    /// A controller for the player's <see cref="Watch"/>.
    /// </summary>
    public class WatchController : MonoBehaviour, INeedPlayerComponent
    {
        [SerializeField]
        private WatchViewAdapterBase _2dView;
        [SerializeField]
        private WatchScreenViewAdapterBase _3dView;

        /// <summary>
        /// Health-warning timer state. _delayed is raised by Show and consumed by the next
        /// CheckWarning. _timer counts seconds since the last check, and _time is the wait before
        /// the next one. _time starts at 0, so the first check runs on the first frame.
        /// </summary>
        bool _delayed;
        float _timer;
        float _time;

        /// <summary>
        /// Inspector hooks raised on view changes, mode changes, health warnings, the post-open
        /// delay and applied player effects.
        /// </summary>
        [SerializeField]
        private UnityEvent _onShowView;
        [SerializeField]
        private UnityEvent _onHideView;
        [SerializeField]
        private UnityEvent _onWatchModeChanged;
        [SerializeField]
        private UnityEvent _onLowHealthNotify;
        [SerializeField]
        private UnityEvent _onCriticalHealthNotify;
        [SerializeField]
        private UnityEvent _onDelayNotifications;
        [SerializeField]
        private UnityEvent _onPlayerEffectApplied;

        private IPlayer _player;
        public IPlayer Player { get => _player; }

        /// <summary>
        /// Must be called before Initialize. OnDestroy removes the subscriptions made here.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;

            _player.Character.ShowLeftArm += PlayerCharacter_ShowLeftArm;
            _player.Character.HideLeftArm += PlayerCharacter_HideLeftArm;

            _player.Statistics.PlayerEffectApplied += PlayerStatistics_PlayerEffectApplied;
        }

        public void Initialize(WatchViewAdapterBase watchView, WatchScreenViewAdapterBase watchScreenView)
        {
            _2dView = watchView;
            _3dView = watchScreenView;

            // Bind null adapters when initialization order winds up in edge cases that cause this to get called
            // before the views are initialized.
            if (_2dView == null)
            {
                _2dView = NullWatchViewAdapter.Instance;
                Debug.LogError("Watch:: No 2D view found!");
            }
            if (_3dView == null)
            {
                _3dView = NullWatchScreenViewAdapterBase.Instance;
                Debug.LogError("Watch:: No 3D view found!");
            }

            _2dView.SetController(this);
            _2dView.SetWatchMode((int)Watch.Mode.Graph);

            _2dView.ShowView += WatchViewAdapterBase_ShowView;
            _2dView.HideView += WatchViewAdapterBase_HideView;

            // The 3D screen draws the 2D view's camera output, and its mesh is chosen from the
            // player's gender, so _player must already be set.
            _3dView.SetWatchTexture(_2dView.Camera.targetTexture);
            _3dView.SetWatchMesh(_player.Gender);
            _3dView.SetBacklight(false);

            // Calling the handler once right away sets the backlight for the current time of day
            // instead of waiting for the next sunset.
            Atmosphere.Instance.SunsetEvent += Atmosphere_SunsetEvent;
            Atmosphere_SunsetEvent();
        }

        /// <summary>
        /// Each unsubscribe is guarded because the views, player, character, statistics or
        /// atmosphere may be missing at destruction, for example when SetPlayer or Initialize never
        /// ran.
        /// </summary>
        private void OnDestroy()
        {
            if (_2dView != null)
            {
                _2dView.ShowView -= WatchViewAdapterBase_ShowView;
                _2dView.HideView -= WatchViewAdapterBase_HideView;
            }
            if (_player != null)
            {
                if (_player.Character != null)
                {
                    _player.Character.ShowLeftArm -= PlayerCharacter_ShowLeftArm;
                    _player.Character.HideLeftArm -= PlayerCharacter_HideLeftArm;
                }
                if (_player.Statistics != null)
                {
                    _player.Statistics.PlayerEffectApplied -= PlayerStatistics_PlayerEffectApplied;
                }
            }
            if (Singleton<Atmosphere>.Instance != null)
            {
                Singleton<Atmosphere>.Instance.SunsetEvent -= Atmosphere_SunsetEvent;
            }
        }

        private void Atmosphere_SunsetEvent()
        {
            // Catch when this is awoken during initialization
            if (!ViewsLoaded()) return;

            // The backlight is on whenever it is not daytime, so the same handler serves both
            // sunset and the initial call from Initialize.
            bool value = !Atmosphere.Instance.DayTime;
            _3dView.SetBacklight(value);
        }

        private void PlayerCharacter_ShowLeftArm()
        {
            Show();
        }

        private void PlayerCharacter_HideLeftArm()
        {
            Hide();
        }
        private void PlayerStatistics_PlayerEffectApplied(PlayerEffect effect)
        {
            _onPlayerEffectApplied?.Invoke();
        }

        private void WatchViewAdapterBase_ShowView()
        {
            _onShowView?.Invoke();
        }

        private void WatchViewAdapterBase_HideView()
        {
            _onHideView?.Invoke();
        }

        private void Update()
        {
            CheckWarning();
        }
        
        /// <summary>
        /// Shows the watch screen.
        /// </summary>
        public void Show()
        {
            if (!ViewsLoaded()) return;
            
            // Only a call made while hidden switches input to the watch map, suspends the regular
            // player UI and opens the views. Later calls skip straight to refreshing the readouts.
            if (!_2dView.Visible)
            {
                RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, true, RewiredMapCategory.Watch);
                RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, false, RewiredMapCategory.Default);
                _player.PlayerUI.Suspend(true);

                _2dView.SetTemperatureUnits(Options.GeneralSettings.Temperature);
                _2dView.Show();
                _3dView.Show();
                _onShowView.Invoke();
            }

            // Each call restarts the warning delay, so CheckWarning holds health notifications for
            // 90 seconds after the last refresh.
            _delayed = true;
            Sunburn part = _player.Statistics.GetPlayerEffect<Sunburn>();
            bool protectedArea = part.Protected || !Singleton<Atmosphere>.Instance.DayTime;
            // Under sunburn protection or at night, the UV readout gets a fixed label instead of
            // the formatted index from the atmosphere temperature.
            var uvIndex = protectedArea ? "PLAYER_WATCH_UV_INDEX_LABEL_NONE" : UVIndexUtility.GetFormattedUVIndex(AtmosphereTemperature.Instance.GetUVIndex());
         
            _2dView.SetUVIndex(uvIndex);
            _2dView.SetClock(GameTime.GetFormattedTime());
            _2dView.SetDate(GameCalendar.Instance.GetDate());
            _2dView.SetDays(GameCalendar.Instance.DaysElapsed.ToString());
            _2dView.SetHealth(_player.Statistics.HealthPercent * 7f / 7f);
            _2dView.SetHunger(_player.Statistics.CaloriesPercent * 7f / 7f);
            _2dView.SetThirst(_player.Statistics.FluidsPercent * 7f / 7f);
            _2dView.SetSleep((1f - part.SunExposureTime) * 7f / 7f);
            // Skill values are floored to sevenths. A displayed percent of 0.5 gives Floor(3.5) =
            // 3, so the view gets 3/7, about 0.43.
            _2dView.SetHunting((Mathf.Floor(_player.PlayerSkills.HuntingDisplayedPercent * 7f)) / 7f);
            _2dView.SetCooking((Mathf.Floor(_player.PlayerSkills.CookingDisplayedPercent * 7f)) / 7f);
            _2dView.SetHarvesting((Mathf.Floor(_player.PlayerSkills.HarvestingDisplayedPercent * 7f)) / 7f);
            _2dView.SetPhysical((Mathf.Floor(_player.PlayerSkills.PhysicalDisplayedPercent * 7f)) / 7f);
            _2dView.SetCraftsmanship((Mathf.Floor(_player.PlayerSkills.CraftsmanshipDisplayedPercent * 7f)) / 7f);

            // Cycle forward steps the mode forward and cycle backward back; forward wins if both are
            // pressed in the same frame.
            if (_player.Input.GetButtonDown(RewiredAction.Watch_Cycle_Forward))
            {
                _2dView.CycleWatchModeForward();
                _onWatchModeChanged?.Invoke();
            }
            else if (_player.Input.GetButtonDown(RewiredAction.Watch_Cycle_Backward))
            {
                _2dView.CycleWatchModeBackward();
                _onWatchModeChanged?.Invoke();
            }
        }

        /// <summary>
        /// Hides the watch screen.
        /// </summary>
        public void Hide()
        {
            if (!ViewsLoaded()) return;

            // Mirrors Show. Only when the view is visible does it disable the watch map, re-enable
            // the default map, resume the player UI and hide both views.
            if (_2dView.Visible)
            {
                RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, false, RewiredMapCategory.Watch);
                RewiredUtilities.SetAndCacheMapsEnabled(_player.Input, true, RewiredMapCategory.Default);

                _player.PlayerUI.Suspend(false);

                _2dView.Hide();
                _3dView.Hide();
                _onHideView.Invoke();
            }
        }

        /// <summary>
        /// Called every frame from Update. The delay branch fires the delay event and sets a 90
        /// second wait. After that, health is checked whenever _timer reaches _time, and the next
        /// wait is set by how low health is.
        /// </summary>
        private void CheckWarning()
        {
            if (_delayed)
            {
                _onDelayNotifications?.Invoke();
                _timer = 0;
                _time = 90f;
                _delayed = false;
                return;
            }

            _timer += Time.deltaTime;

            if (_timer < _time) return;

            // Thresholds are tested lowest first. Below 0.04 the critical event repeats every
            // second. Health of 0.08 skips the critical branch, raises the low event and waits 10
            // seconds. From 0.1 up to 0.25 the low event repeats every 30 seconds. At 0.25 or
            // above nothing fires, and the check repeats after 30 seconds.
            if (_player.Statistics.HealthPercent < 0.04f)
            {
                _onCriticalHealthNotify?.Invoke();
                _timer = 0;
                _time = 1f;
            }
            else if (_player.Statistics.HealthPercent < 0.1f)
            {
                _onLowHealthNotify?.Invoke();
                _timer = 0;
                _time = 10f;
            }
            else if (_player.Statistics.HealthPercent < 0.25f)
            {
                _onLowHealthNotify?.Invoke();
                _timer = 0;
                _time = 30f;
            }
            else
            {
                _timer = 0;
                _time = 30f;
            }
        }

        /// <summary>
        /// Guards Show, Hide and the sunset handler against running before both adapters have been
        /// assigned.
        /// </summary>
        private bool ViewsLoaded()
        {
            return _2dView != null && _3dView != null;
        }
    }
}
