/*
 * Tracks a player's sun exposure as a value from 0 to 1 and turns it into the SUNSTROKE status
 * effect. Update raises exposure while MilitaryTime is between 10 and 15 inclusive, there is no
 * storm and the player is not protected. In every other case it lowers exposure. A once-per-second
 * raycast toward the sun sets Protected, and hour-change and status events reset or adjust the
 * value. Reaching 1 applies SUNSTROKE, and dropping below 1 removes it. The value is saved and
 * loaded as BurnTimer.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Base class for scene player effects: a saveable MonoBehaviour that also exposes a Name for
    /// IPlayerEffect.
    /// </summary>
    public abstract class ScenePlayerEffect : SaveableBehaviour, IPlayerEffect
    {
        public abstract string Name { get; }
    }

    public class Sunburn : ScenePlayerEffect
    {
        const float SUNSTROKE_REMOVE_TIME_HOURS = 0.5F;

        [SerializeField] Player _player;
        [SerializeField] LayerMask _shelterLayerMask;
        [SerializeField] FloatUnityEvent _onUpdateBurn;

        float _sunExposureTime;
        float _lastNotification;
        /// <summary>
        /// Mirrors whether SUNSTROKE is applied. Only the status event handlers set it, which keeps
        /// Update from re-applying or re-removing the effect every frame.
        /// </summary>
        bool _burnt;

        public override string Name { get; } = "Sunburn";

        public bool Protected { get; set; }
        public float SunExposureTime => Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE ? 0 : _sunExposureTime;

        /// <summary>
        /// Exposure starts at 0. In DEMOLITION state or creative difficulty, Start returns before
        /// any events are subscribed or the protection raycast is scheduled.
        /// </summary>
        void Start()
        {
            ResetExposure();
            if (Game.State == GameState.DEMOLITION)
                return;
            
            if (Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE)
                return;

            _player.Statistics.PlayerEffectApplied += PlayerStatistics_PlayerEffectApplied;
            _player.Statistics.PlayerEffectRemoved += PlayerStatistics_PlayerEffectRemoved;

            Singleton<GameTime>.Instance.HourChanged += GameTime_HourChanged;

            InvokeRepeating(nameof(DoProtectionRaycast), 0, 1);
        }

        void OnDestroy()
        {
            if (_player != null && _player.Statistics != null)
            {
                _player.Statistics.PlayerEffectApplied -= PlayerStatistics_PlayerEffectApplied;
                _player.Statistics.PlayerEffectRemoved -= PlayerStatistics_PlayerEffectRemoved;
            }

            if (Singleton<GameTime>.Instance != null)
            {
                Singleton<GameTime>.Instance.HourChanged -= GameTime_HourChanged;
            }
        }

        void PlayerStatistics_PlayerEffectApplied(PlayerEffect effect)
        {
            if (effect.Name == "SUNBLOCK")
            {
                ResetExposure();
            }
            else if (effect.Name == "SUNSTROKE")
            {
                _burnt = true;
                // Speech plays only if the previous SUNSTROKE application was more than 30 seconds
                // ago. _lastNotification is updated on every application, so repeated applications
                // within 30 seconds stay silent.
                if (Time.time - _lastNotification > 30)
                {
                    IPlayerSpeech speech = (IPlayerSpeech)_player.PlayerUI.GetController<PlayerSpeech>() ?? NullObject<NullPlayerSpeech>.Instance;
                    speech.Play("STATUS_SUNBURN", _player.Gender, _player.Movement.IsUnderwater);
                }
                _lastNotification = Time.time;
            }
        }

        void PlayerStatistics_PlayerEffectRemoved(PlayerEffect effect)
        {
            if (effect.Name == "SUNSTROKE")
            {
                _burnt = false;
            }
        }

        void GameTime_HourChanged(float hours)
        {
            if (Protected)
            {
                ResetExposure();
            }
            else if (!Protected)
            {
                // Adds the rate times the hours passed by the event. For example, a burn time of 4
                // gives a rate of 0.25. Burn times between 0 and 1 give the capped rate of 1.
                float rate = Mathf.Clamp01(1 / UVIndexUtility.GetBurnTime(Singleton<AtmosphereTemperature>.Instance.GetUVIndex()));
                _sunExposureTime += rate * hours;
            }
            _sunExposureTime = Mathf.Clamp01(_sunExposureTime);
        }

        public void ResetExposure()
        {
            _sunExposureTime = 0;
            _onUpdateBurn?.Invoke(0);
        }

        void Update()
        {
            if (Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE)
                return;

            if (LevelLoader.IsLoadingScene())
                return;

            // While the player has SUNBLOCK, exposure neither rises nor falls and no burn update
            // is sent.
            if (_player.Statistics.HasStatusEffect(StatusEffect.SUNBLOCK))
                return;

            float rate = Mathf.Clamp01(1 / UVIndexUtility.GetBurnTime(Singleton<AtmosphereTemperature>.Instance.GetUVIndex()));

            bool noon = Singleton<GameTime>.Instance.MilitaryTime >= 10 && Singleton<GameTime>.Instance.MilitaryTime <= 15;
            // If there is no current weather event, the humidity comparison is false, so this
            // counts as no storm.
            bool storming = Singleton<AtmosphereStorm>.Instance.CurrentWeatherEvent?.Humidity > 90 && Singleton<AtmosphereStorm>.Instance.CurrentWeatherEvent.IsActive;

            if (noon && !storming && !Protected)
            {
                _sunExposureTime += rate * GameTime.DeltaTimeHour;
            }
            else if (!noon || storming || Protected)
            {
                // Cooling runs at 0.5 per hour of GameTime.DeltaTimeHour, so full exposure takes
                // two hours to reach 0. SUNSTROKE is removed as soon as the value drops below 1.
                _sunExposureTime -= SUNSTROKE_REMOVE_TIME_HOURS * GameTime.DeltaTimeHour;
            }
            _sunExposureTime = Mathf.Clamp01(_sunExposureTime);

            if (!_burnt && _sunExposureTime >= 1)
            {
                _player.Statistics.ApplyStatusEffect(StatusEffect.SUNSTROKE);
            }
            else if (_burnt && _sunExposureTime < 1)
            {
                _player.Statistics.RemoveStatusEffect(StatusEffect.SUNSTROKE);
            }

            _onUpdateBurn?.Invoke(_sunExposureTime);
        }

        void DoProtectionRaycast()
        {
            Vector3 direction = Singleton<Atmosphere>.Instance.SunIlluminary.Transform.position - _player.Movement.transform.position;
            // The player is protected when a shelter-layer collider, including triggers, lies
            // within 100 units along the line to the sun, or when the player is underwater.
            Protected = Physics.Raycast(_player.Movement.transform.position, direction, 100.0F, _shelterLayerMask.value, QueryTriggerInteraction.Collide);
            Protected |= _player.Movement.IsUnderwater;
        }

        public override JObject Save()
        {
            JObject data = new JObject();
            data.AddField("BurnTimer", _sunExposureTime);
            return data;
        }

        public override void Load(JObject data)
        {
            JObject fBurnTimer = data.GetField("BurnTimer");
            if (fBurnTimer != null)
            {
                float value = fBurnTimer.GetValue<float>();
                // Values above 1 load as 0. A missing BurnTimer leaves the current exposure
                // unchanged.
                if (value > 1)
                    value = 0;

                _sunExposureTime = value;
            }
        }
    }
}
