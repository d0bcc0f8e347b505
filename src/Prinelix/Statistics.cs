/*
 * Tracks a player's vitals (health, calories, fluids, sleep, nutrients, stamina and oxygen) and
 * the set of status effects acting on them. Start hooks game-time hours and difficulty events and
 * computes the per-day drain rates, but nothing runs per frame until SetPlayer supplies the
 * player. Each frame Update applies every active effect's hourly deltas, then UpdateVitals drains
 * hunger and thirst, runs oxygen and drowning, health regeneration and stamina, applying or
 * removing effects as thresholds are crossed. Low health or drowning too long calls Knockout,
 * which swaps the player for a ragdoll until Revive restores it. Save and Load persist the vitals
 * and both kinds of effect as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prinelix;
using Prinelix.Events;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using MEC;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix
{
    /// <summary>
    /// Unity adds a Movement component automatically when this one is added to an object without
    /// it.
    /// </summary>
    [RequireComponent(typeof(Movement))]
    public class Statistics : MonoBehaviour, INeedPlayerComponent, ISaveable
    {
        /// <summary>
        /// Eat subtracts this from fluids for each vomit or diarrhoea event, so one event costs a
        /// seventh of the 700-point fluid store.
        /// </summary>
        public const float ONE_HEALTH_BAR = 100f;
        /// <summary>
        /// Every maximum is 700, so each percent property yields a 0 to 1 fraction once its stat
        /// has been clamped.
        /// </summary>
        public const float HEALTH_POINTS_MAXIMUM = 700f;
        public const float CALORIE_POINTS_MAXIMUM = 700f;
        public const float THIRST_POINTS_MAXIMUM = 700f;
        private const float SLEEP_POINTS_MAXIMUM = 700f;
        private const float NUTRIENT_POINTS_MAXIMUM = 700f;

        /// <summary>
        /// These rates are fields rather than constants because SetDifficultyParams recomputes
        /// them, as maximum divided by days to deplete, whenever the difficulty changes.
        /// </summary>
        private float CALORIE_POINTS_PER_DAY;
        private float THIRST_POINTS_PER_DAY;
        private float SLEEP_POINTS_PER_DAY;
        private float NUTRIENT_POINTS_PER_DAY;

        /// <summary>
        /// Normal difficulty periods in game days; for example hunger drains at 700 / 2 = 350
        /// points per day.
        /// </summary>
        private const float DAYS_TO_DEPLETE_HUNGER = 2;
        private const float DAYS_TO_DEPLETE_NUTRIENT = 1;
        private const float DAYS_TO_DEPLETE_THIRST = 1;
        private const float DAYS_TO_DEPLETE_SLEEP = 3;

        /// <summary>
        /// Hard difficulty halves every period and so doubles the rate, e.g. thirst becomes 700 /
        /// 0.5 = 1400 points per game day.
        /// </summary>
        private const float HARD_DAYS_TO_DEPLETE_HUNGER = 1;
        private const float HARD_DAYS_TO_DEPLETE_NUTRIENT = 0.5f;
        private const float HARD_DAYS_TO_DEPLETE_THIRST = 0.5f;
        private const float HARD_DAYS_TO_DEPLETE_SLEEP = 1.5f;

        /// <summary>
        /// SleepForHours multiplies 700 by this ratio, so each passing game hour costs 16.8
        /// calories and 16.8 fluids.
        /// </summary>
        private const float DAY_TO_SLEEP_CALORIE_RATIO = 0.024f;

        public bool displayGUI;

        private CharacterController _controller;
        private IPlayerSpeech _speech;

        /// <summary>
        /// Scratch value rewritten every frame by both UpdatePlayerHunger and UpdatePlayerThirst;
        /// it only holds whichever rate was computed last.
        /// </summary>
        private float _calorieBurnFactor;
        private bool _extremeCalorieBurn;
        private float _nutrientBurnFactor;

        /// <summary>
        /// All vitals start full and are only clamped by the per-frame update methods.
        /// </summary>
        private float _health = HEALTH_POINTS_MAXIMUM;
        private float _calories = CALORIE_POINTS_MAXIMUM;
        private float _fluids = THIRST_POINTS_MAXIMUM;
        private float _sleep = SLEEP_POINTS_MAXIMUM;

        #region for medical system
        /// <summary>
        /// Eat adds to these; when any one reaches zero UpdatePlayerHunger applies MALNUTRITION and
        /// UpdateStamina halves stamina recovery.
        /// </summary>
        private float _fibres = NUTRIENT_POINTS_MAXIMUM;
        private float _fats = NUTRIENT_POINTS_MAXIMUM;
        private float _proteins = NUTRIENT_POINTS_MAXIMUM;
        #endregion

        /// <summary>
        /// Stamina is bounded by this maximum times the player's PhysicalMultiplier, and
        /// _outOfBreath latches at zero until stamina is nearly full again.
        /// </summary>
        private float _stamina = 100f;
        private float _maxStamina = 100f;
        private bool _outOfBreath;
        /// <summary>
        /// Seconds allowed at zero oxygen before Knockout. Oxygen drains 2 per second and refills
        /// 20 per second, so 100 oxygen lasts 50 seconds submerged, then 10 more seconds of
        /// drowning.
        /// </summary>
        private float _drownTime = 10f;
        private float _drownTimer;
        private float _oxygen = 100f;
        private float _maxOxygen = 100f;
        private float _oxygenRegainSpeed = 20f;
        private float _oxygenDrainSpeed = 2f;

        public float bodyTemperature;
        public float environmentTemperature;
        private float _underWaterTime;
        private bool _inWater;


        private float _velocity;
        private float _lastCough;
        private float _coughTimer;
        private bool _poll;
        /// <summary>
        /// While set, Update returns early and all vitals freeze until Revive clears it.
        /// </summary>
        private bool _knockedOut;
        public bool Invincible;

        [SerializeField]
        private ScenePlayerEffect[] _scenePlayerEffects;

        /// <summary>
        /// Handles are kept so a new Poop or Vomit call can kill the sequence already running
        /// before starting another.
        /// </summary>
        private CoroutineHandle _poopSequence;
        private CoroutineHandle _vomitSequence;
        /// <summary>
        /// One-shot flags so OxygenRestored and DrowningRestored fire once per recovery instead of
        /// every frame.
        /// </summary>
        private bool _oxygenRestored;
        private bool _drowningRestored;

        /// <summary>
        /// The comparer decides which effects count as equal, so adding a duplicate returns false
        /// and the start time, events and speech in ApplyStatusEffect happen only on first
        /// application.
        /// </summary>
        private HashSet<PlayerEffect> _playerEffects = new HashSet<PlayerEffect>(new PlayerEffectComparer());

        private IPlayer _player;

        public float HealthPercent
        {
            // For example 350 health gives 0.5.
            get { return _health / HEALTH_POINTS_MAXIMUM; }
        }
        public float CaloriesPercent
        {
            get { return _calories / CALORIE_POINTS_MAXIMUM; }
        }
        public float FibresPercent
        {
            get { return _fibres / CALORIE_POINTS_MAXIMUM; }
        }
        public float FatsPercent
        {
            get { return _fats / CALORIE_POINTS_MAXIMUM; }
        }
        public float ProteinsPercent
        {
            get { return _proteins / CALORIE_POINTS_MAXIMUM; }
        }
        public float FluidsPercent
        {
            get { return _fluids / THIRST_POINTS_MAXIMUM; }
        }
        public float SleepPercent
        {
            get { return _sleep / NUTRIENT_POINTS_MAXIMUM; }
        }
        public bool OutOfBreath
        {
            get { return _outOfBreath; }
        }
        public float DrowningTimer
        {
            get { return _drownTimer; }
        }
        public float Oxygen
        {
            get { return _oxygen; }
        }
        public float MaxOxygen
        {
            // Uses the same scaled bound that UpdateOxygen and AddOxygen clamp to; it needs
            // SetPlayer to have run, since _player is read here.
            get { return _maxOxygen * _player.PlayerSkills.PhysicalMultiplier; }
        }
        public bool KnockedOut
        {
            get { return _knockedOut; }
        }
        public bool CanEat { get; set; }

        //Get one of the ScenePlayerEffect component attached to the player
        public TEffect GetPlayerEffect<TEffect>()where TEffect:class, IPlayerEffect
        {
            // Matches the exact runtime type, so a subclass of TEffect is not returned; the result
            // is null when nothing matches.
            return _scenePlayerEffects.FirstOrDefault(effect => effect.GetType() == typeof (TEffect)) as TEffect;
        }

        public IEnumerable<PlayerEffect> PlayerEffects
        {
            get { return _playerEffects; }
        }

        public event Action<PlayerEffect> PlayerEffectApplied;

        protected virtual void OnPlayerEffectApplied(PlayerEffect effect)
        {
            // Each On method returns early when no one has subscribed, since invoking a null
            // delegate would throw.
            if (PlayerEffectApplied == null) return;
            PlayerEffectApplied(effect);
        }

        public event Action<PlayerEffect> PlayerEffectRemoved;

        protected virtual void OnPlayerEffectRemoved(PlayerEffect effect)
        {
            if (PlayerEffectRemoved == null) return;
            PlayerEffectRemoved(effect);
        }

        public event Action<IndicatorDataBase> DirectionalDamage;

        protected virtual void OnDirectionalDamage(IndicatorDataBase data)
        {
            if (DirectionalDamage == null) return;
            DirectionalDamage(data);
        }

        public event Action Damaged;

        protected virtual void OnDamaged()
        {
            if (Damaged == null) return;
            Damaged();
        }
        
        public event Action Poisoned;

        protected virtual void OnPoisoned()
        {
            if (Poisoned == null) return;
            Poisoned();
        }

        public event Action<float> Vomited;

        protected virtual void OnVomited(float vomitTime)
        {
            if (Vomited == null) return;
            Vomited(vomitTime);
        }

        public event Action<float> Pooped;

        protected virtual void OnPooped(float poopTime)
        {
            if (Pooped == null) return;
            Pooped(poopTime);
        }

        public event Action Dived;

        protected virtual void OnDived()
        {
            if (Dived == null) return;
            Dived();
        }

        public event Action<float> Resurfaced;

        protected virtual void OnResurfaced(float underwaterTime)
        {
            if (Resurfaced == null) return;
            Resurfaced(underwaterTime);
        }

        public event Action<float> StaminaUpdated;

        protected virtual void OnStaminaUpdated(float stamina)
        {
            if (StaminaUpdated == null) return;
            StaminaUpdated(stamina);
        }

        public event Action<float> DrowningUpdated;
        protected virtual void OnDrowningUpdated(float value)
        {
            if (DrowningUpdated == null) return;
            DrowningUpdated(value);
        }

        public event Action DrowningRestored;
        protected virtual void OnDrowningRestored()
        {
            if (DrowningRestored == null) return;
            DrowningRestored();
        }

        public event Action<float> OxygenUpdated;
        protected virtual void OnOxygenUpdated(float value)
        {
            if (OxygenUpdated == null) return;
            OxygenUpdated(value);
        }

        public event Action OxygenRestored;
        protected virtual void OnOxygenRestored()
        {
            if (OxygenRestored == null) return;
            OxygenRestored();
        }

        public event Action<InteractiveType, MeatProvenance> Ate;

        public event Action<InteractiveType, MeatProvenance> Drank;

        #region INeedPlayerComponent Implementation
        /// <summary>
        /// Explicit implementation, so the player is reachable only through the interface.
        /// </summary>
        IPlayer INeedPlayerComponent.Player { get { return _player; } }
        #endregion

        #region Mono Callbacks
        /// <summary>
        /// Rates are computed before the once-a-second food-record reset is scheduled by name with
        /// no initial delay.
        /// </summary>
        private void Start()
        {
            Singleton<GameTime>.Instance.HourChanged += GameTime_HourChanged;
            EventManager.AddListener<FreezePlayerEffectsEvent>(EventManager_FreezePlayerEffects);
            EventManager.AddListener<DifficultyChangedEvent>(EventManager_DifficultyChangedEvent);
            SetDifficultyParams();
            InvokeRepeating("UpdateFoods_InvokeRepeating", 0f, 1f);
        }

        /// <summary>
        /// Caches the controller and speech so Update need not look them up each frame; _poll is
        /// set last because Update dereferences _controller and _player and must not run before
        /// this.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _controller = _player.Movement.CharacterController;
            // With no UI or no speech controller a null-object speech is used, so later
            // _speech.Play calls need no null checks.
            _speech = (IPlayerSpeech)_player.PlayerUI?.GetController<PlayerSpeech>() ?? NullObject<NullPlayerSpeech>.Instance;
            _poll = true;
        }

        private void SetDifficultyParams()
        {
            // Example on hard: calories 700 / 1 = 700 per day, sleep 700 / 1.5 ≈ 467 per day.
            bool difficultyHard = Options.CustomSettings.Difficulty == GameDifficulty.HARD;

            CALORIE_POINTS_PER_DAY = CALORIE_POINTS_MAXIMUM / (difficultyHard ? HARD_DAYS_TO_DEPLETE_HUNGER : DAYS_TO_DEPLETE_HUNGER);
            NUTRIENT_POINTS_PER_DAY = CALORIE_POINTS_MAXIMUM / (difficultyHard ? HARD_DAYS_TO_DEPLETE_NUTRIENT : DAYS_TO_DEPLETE_NUTRIENT);
            THIRST_POINTS_PER_DAY = THIRST_POINTS_MAXIMUM / (difficultyHard ? HARD_DAYS_TO_DEPLETE_THIRST : DAYS_TO_DEPLETE_THIRST);
            SLEEP_POINTS_PER_DAY = SLEEP_POINTS_MAXIMUM / (difficultyHard ? HARD_DAYS_TO_DEPLETE_SLEEP : DAYS_TO_DEPLETE_SLEEP);

            // Only CREATIVE difficulty enables invincibility; switching to any other difficulty
            // turns it off again.
            Invincible = Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE;

            StatusEffect.CreateEffects();
        }

        private void EventManager_FreezePlayerEffects(FreezePlayerEffectsEvent e)
        {
        }

        private void EventManager_DifficultyChangedEvent(DifficultyChangedEvent e)
        {
            // Rerunning the setup lets the drain rates and invincibility follow a difficulty
            // change made mid-game.
            SetDifficultyParams();
        }

        private void OnDestroy()
        {
            // Dropping every subscriber keeps listeners from being called on a destroyed
            // component.
            PlayerEffectApplied = null;
            PlayerEffectRemoved = null;
            DirectionalDamage = null;
            Damaged = null;
            Poisoned = null;
            Vomited = null;
            Dived = null;
            Resurfaced = null;
            StaminaUpdated = null;
            OxygenUpdated = null;
            DrowningUpdated = null;
            DrowningRestored = null;
            OxygenRestored = null;
            Ate = null;
            Drank = null;

            // Unity's object test skips the unsubscribe when the GameTime instance is already gone
            // during teardown.
            if (Singleton<GameTime>.Instance)
				Singleton<GameTime>.Instance.HourChanged -= GameTime_HourChanged;
            EventManager.RemoveListener<FreezePlayerEffectsEvent>(EventManager_FreezePlayerEffects);
            EventManager.RemoveListener<DifficultyChangedEvent>(EventManager_DifficultyChangedEvent);
        }

        private void Update()
        {
            if (LevelLoader.IsLoadingScene())
                return;

            // Polling starts once SetPlayer has given this component its player; a paused game
            // (timeScale 0) also halts all vitals.
            if (!_poll || Time.timeScale == 0) return;

            // Speed magnitude is capped at 20.
            _velocity = Mathf.Clamp(_controller.velocity.magnitude, 0, 20);
            _inWater = _player.Movement.inWater;
            // Sprinting drives the 1.2 times hunger and thirst drain and turns stamina recovery
            // into loss.
            _extremeCalorieBurn = _player.Movement.sprinting;

            //This is here so the invincible cheat can be toggled during gameplay or in cheat menu
            if (Invincible)
            {
                _player.Movement.CanSprint = true;
                return;
            }

            if (_knockedOut)
                return;

            // Sums each effect's hourly temperature change for this frame; healthy turns false if
            // any negative effect is active, which blocks health regeneration.
            var temperature = 0.0f;
            var healthy = true;

            foreach (var effect in _playerEffects)
            {
                // A Duration of -1 marks an effect that never expires. Removing from the set
                // during the foreach would break the enumeration, so the frame ends here and the
                // remaining effects and vitals wait for the next frame.
                if (effect.Duration != -1 && GameTime.GetHoursSince(effect.StartedTime) > effect.Duration)
                {
                    RemoveStatusEffect(effect);
                    return;
                }

                // Each effect's hourly rates are scaled by the game hours that passed this frame.
                _health += effect.HealthPerHour * GameTime.DeltaTimeHour;
                _fluids += effect.FluidsPerHour * GameTime.DeltaTimeHour;
                _calories += effect.CaloriesPerHour * GameTime.DeltaTimeHour;
                temperature += effect.TemperaturePerHour * GameTime.DeltaTimeHour;

                if (!effect.PositiveEffect)
                    healthy = false;

                // Checked inside the loop so the effect that took health to zero is passed on as
                // the knockout cause.
                if (_health <= 0)
                {
                    Knockout(effect.Name);
                    return;
                }

            }
            UpdatePlayerTemperature(temperature);
            UpdateVitals(healthy);
        }

        /// <summary>
        /// Hunger and thirst run first so the health check sees this frame's calories and fluids;
        /// Reset_Vitals relies on the default healthy of true.
        /// </summary>
        private void UpdateVitals(bool healthy = true)
        {
            UpdatePlayerHunger();
            UpdatePlayerThirst();
            UpdateOxygen();
            UpdatePlayerHealth(healthy);
            UpdatePlayerSleep();
            UpdateStamina();
        }

        private void UpdatePlayerHealth(bool healthy)
        {
            if (_health <= 0)
            {
                Knockout();
                return;
            }

            // Regeneration needs no negative effect and calories and fluids both at 500 or more of
            // 700, so 499 fluids removes it; applying it again while present does nothing.
            if (healthy && _calories >= 500 && _fluids >= 500)
            {
                ApplyStatusEffect(StatusEffect.HEALTH_REGENERATION);
            }
            else
            {
                RemoveStatusEffect(StatusEffect.HEALTH_REGENERATION);
            }

            // Clamped after the checks because the effect loop in Update may have pushed health
            // past either bound.
            _health = Mathf.Clamp(_health, 0f, HEALTH_POINTS_MAXIMUM);
        }

        private void UpdatePlayerHunger()
        {
            // Sprinting scales the drain: on normal difficulty 350 × 1.2 = 420 calories per game
            // day.
            var factor = _extremeCalorieBurn ? 1.2f : 1f;

            _calorieBurnFactor = CALORIE_POINTS_PER_DAY * factor;
            _nutrientBurnFactor = NUTRIENT_POINTS_PER_DAY * factor;

            // DeltaTimeDay is the fraction of a game day that passed this frame.
            _calories -= _calorieBurnFactor * GameTime.DeltaTimeDay;
            // Clamping first makes the zero test reliable; any calories gained afterwards lift
            // STARVATION on the next frame.
            _calories = Mathf.Clamp(_calories, 0.0f, CALORIE_POINTS_MAXIMUM);

            // Starving
            if (Mathf.Approximately(_calories, 0.0f))
                ApplyStatusEffect(StatusEffect.STARVATION);
            else
                RemoveStatusEffect(StatusEffect.STARVATION);

            // Malnutrition
            if (_fibres > 0 && _fats > 0 && _proteins > 0)
                RemoveStatusEffect(StatusEffect.MALNUTRITION);
            else
                ApplyStatusEffect(StatusEffect.MALNUTRITION);
        }

        private void UpdatePlayerThirst()
        {
            var factor = _extremeCalorieBurn ? 1.2f : 1f;

            _calorieBurnFactor = THIRST_POINTS_PER_DAY * factor;

            // On normal difficulty a full 700 fluids lasts one game day, or 700 / 840 of a day
            // while sprinting.
            _fluids -= (GameTime.DeltaTimeDay * _calorieBurnFactor);
            _fluids = Mathf.Clamp(_fluids, 0.0f, THIRST_POINTS_MAXIMUM);

            // Dehydration
            if (Mathf.Approximately(_fluids, 0.0f))
                ApplyStatusEffect(StatusEffect.DEHYDRATION);
            else
                RemoveStatusEffect(StatusEffect.DEHYDRATION);
        }

        private void UpdatePlayerSleep()
        {
            _player.Movement.CanSprint = true;
        }

        private void UpdateOxygen()
        {
            // Being underwater is judged from the camera's position rather than the body's.
            var underWater = Cameras.IsUnderwater(_player.PlayerCamera.transform);

            // A knocked-out player counts as surfaced, so oxygen refills while lying on the
            // ragdoll.
            if( _knockedOut )
                underWater = false;

            if (!underWater)
            {
                // Refills toward the scaled maximum; the clamp further down trims any overshoot.
                if (_oxygen < _maxOxygen * _player.PlayerSkills.PhysicalMultiplier)
                {
                    _oxygen += Time.deltaTime * _oxygenRegainSpeed;
                }

                // Resurfaced reports how many seconds the dive lasted, and the reset makes the
                // next dive start at zero.
                if (_underWaterTime > 0)
                {
                    OnResurfaced(_underWaterTime);
                    _underWaterTime = 0;
                }
            }
            else
            {
                // A zero timer means this is the first submerged frame, so Dived fires once per
                // dive.
                if (Mathf.Approximately(_underWaterTime, 0))
                {
                    OnDived();
                }

                _underWaterTime += Time.deltaTime;
                // Cleared so OxygenRestored can fire again after surfacing.
                _oxygenRestored = false;

                if (_oxygen > 0)
                {
                    var boostBreath = HasStatusEffect(StatusEffect.BOOST_BREATH);

                    // BOOST_BREATH halves the drain, so 100 oxygen lasts 100 seconds instead of
                    // 50.
                    _oxygen -= Time.deltaTime * (_oxygenDrainSpeed * (boostBreath ? 0.5f : 1.0f));
                }
            }

            // At zero oxygen the drown timer runs; past 10 seconds the player is knocked out.
            // Applying DROWNING each frame only takes effect the first time.
            if (_oxygen <= 0)
            {
                _drowningRestored = false;
                _drownTimer += Time.deltaTime;

                if (_drownTimer > _drownTime)
                {
                    Knockout();
                }

                ApplyStatusEffect(StatusEffect.DROWNING);
            }
            else
            {
                _drownTimer = 0f;

                RemoveStatusEffect(StatusEffect.DROWNING);
            }

            // Clamping keeps the timer within 0 to 10 so the reported fraction never exceeds 1.
            _drownTimer = Mathf.Clamp(_drownTimer, 0, _drownTime);

            // For example 4 seconds of drowning reports 0.4; once the timer is back at zero,
            // DrowningRestored fires a single time.
            if( _drownTimer > 0 && !Mathf.Approximately( _drownTimer, _drownTime ) )
            {
                var value = _drownTimer / _drownTime;
                OnDrowningUpdated( value );
            }
            else if( !_drowningRestored )
            {
                OnDrowningRestored();
                _drowningRestored = true;
            }

            _oxygen = Mathf.Clamp(_oxygen, 0f, _maxOxygen * _player.PlayerSkills.PhysicalMultiplier);

            // Below the scaled maximum the fraction is reported every frame, e.g. 60 of 100 gives
            // 0.6; at the maximum OxygenRestored fires once until the next dive clears the flag.
            if(_oxygen >= 0 && ! Mathf.Approximately(_oxygen, _maxOxygen * _player.PlayerSkills.PhysicalMultiplier) )
            {
                var value = _oxygen / (_maxOxygen * _player.PlayerSkills.PhysicalMultiplier);
                OnOxygenUpdated(value);
            }
            else if(!_oxygenRestored)
            {
                OnOxygenRestored();
                _oxygenRestored = true;
            }
        }

        private void UpdateStamina()
        {
            // Stamina moves 5 per second, halved when any nutrient is exhausted; sprinting from a
            // full 100 empties it in 20 seconds, or 40 with malnutrition.
            var recover = _extremeCalorieBurn ? -5 : 5;

            if( _fibres <= 0 || _fats <= 0 || _proteins <= 0 )
                _stamina += (recover * .5f) * Time.deltaTime;
            else
                _stamina += recover * Time.deltaTime;

            _stamina = Mathf.Clamp(_stamina, 0f, _maxStamina * _player.PlayerSkills.PhysicalMultiplier);

            // The exact zero test works because the clamp yields exactly 0; out of breath then
            // lasts until stamina is within 0.01 of the scaled maximum, about 20 seconds of rest
            // at 5 per second.
            if (_stamina == 0)
                _outOfBreath = true;
            else if (_outOfBreath && _stamina >= _maxStamina * _player.PlayerSkills.PhysicalMultiplier - 0.01f)
                _outOfBreath = false;

            var value = _stamina / (_maxStamina * _player.PlayerSkills.PhysicalMultiplier);
            OnStaminaUpdated(value);
        }

        #region Illness
        /// <summary>
        /// Per food type counters that CheckDiarrhoea uses to count servings eaten close together.
        /// </summary>
        private readonly Dictionary<InteractiveType, FoodRecord> _foodRecords = new Dictionary<InteractiveType, FoodRecord>();

        /// <summary>
        /// Runs once a second from Start; any food not eaten for 10 game minutes has its count
        /// reset, so only rapid repeat servings add up. Changing the record's fields inside the
        /// foreach is allowed because the dictionary itself is not modified.
        /// </summary>
        private void UpdateFoods_InvokeRepeating()
        {
            if (LevelLoader.IsLoading())
                return;

            foreach (var kvp in _foodRecords)
            {
                if (kvp.Value.AmountEaten > 0 && GameTime.GetMinutesSince(kvp.Value.LastTimeEaten) >= 10f)
                {
                    Debug.Log("Reset " + kvp.Key);
                    kvp.Value.AmountEaten = 0;
                }
            }
        }

        private void UpdatePlayerTemperature(float effectTemperature)
        {
            // Reads the ocean temperature at the player's height; GameTime_HourChanged removes
            // ILLNESS every hour, so it returns on the next frame if the player is still in cold
            // water.
            var seaTemperature = Singleton<global::AtmosphereTemperature>.Instance.GetOceanTemperatureForDepth(transform.position.y);

            if (seaTemperature <= 45.0f)
                ApplyStatusEffect(StatusEffect.ILLNESS);
        }
        #endregion

        public void AddHealth( float health )
        {
            _health += health;
            // Only an upper cap is applied here; a negative amount lowers health and
            // UpdatePlayerHealth clamps it on the next frame.
            _health = Mathf.Min(_health, HEALTH_POINTS_MAXIMUM);
        }

        public void AddOxygen( float oxygen )
        {
            _oxygen += oxygen;
            // Capped at the same scaled maximum that UpdateOxygen uses.
            _oxygen = Mathf.Min( _oxygen, _maxOxygen * _player.PlayerSkills.PhysicalMultiplier );
        }

        private void SleepForHours(float sleptTime)
        {
            // Sleep rises by one day's rate, about 233 on normal difficulty, while calories and
            // fluids drop 16.8 per hour, e.g. 134.4 each for 8 hours.
            _sleep += SLEEP_POINTS_PER_DAY;
            _sleep = Mathf.Clamp(_sleep, 0, SLEEP_POINTS_MAXIMUM);

            _calories -= (CALORIE_POINTS_MAXIMUM * DAY_TO_SLEEP_CALORIE_RATIO) * sleptTime;
            _calories = Mathf.Clamp(_calories, 0, CALORIE_POINTS_MAXIMUM);

            _fluids -= (CALORIE_POINTS_MAXIMUM * DAY_TO_SLEEP_CALORIE_RATIO) * sleptTime;
            _fluids = Mathf.Clamp(_fluids, 0, CALORIE_POINTS_MAXIMUM);
        }
        #endregion
        #region Events
        private void GameTime_HourChanged(float hours)
        {
            // Called by GameTime on each hour change with the hours that passed.
            SleepForHours(hours);
            RemoveStatusEffect(StatusEffect.ILLNESS);
        }

        #endregion

        #region Stats
        public void ApplyDamage(float damage, Vector3 direction, string attackCause = "")
        {
            // Raises the directional indicator event and then delegates, so Damaged or Knockout
            // follows in the other overload.
            if (Invincible)
                return;

            OnDirectionalDamage(new IndicatorDataBase(direction));
            ApplyDamage(damage, attackCause);
        }

        public void ApplyDamage(float damage, string attackCause = "")
        {
            if (Invincible)
                return;

            // Knockout happens at 10 health or below, not only at zero: 15 health taking 6 damage
            // leaves 9 and knocks out without raising Damaged.
            _health -= damage;

            if (_health <= 10)
            {
                Knockout(attackCause);
                return;
            }

            OnDamaged();
        }

        public void Eat(InteractiveType type, MeatProvenance provenance, int calorieGain, int fibresGain, int fatGain, int proteinsGain, float fluidGain = 0, float vomitChance = 0, bool canCauseDiarrhoea = false)
        {
            // An item counts as a drink when its fluid gain exceeds its calorie gain, e.g. 0
            // calories and 50 fluids raises Drank.
            var action = fluidGain > calorieGain ? Drank : Ate;
            if (action != null)
                action(type, provenance);

            // Range with integers returns 0 to 99, so vomitChance acts as a percentage: 25 vomits
            // on rolls 0 to 24.
            var rand = UnityEngine.Random.Range(0, 100);
            var vomitting = rand < vomitChance;
            if (vomitting)
            {
                Vomit();
                _fluids -= ONE_HEALTH_BAR;
            }

            // Servings are only counted when the food can cause diarrhoea, because the && skips
            // CheckDiarrhoea otherwise. With no fluids left the Poop call is skipped, but the
            // gains below are still withheld.
            var poopy = canCauseDiarrhoea && CheckDiarrhoea(type);
            if (poopy && _fluids > 0)
            {
                Poop();
                _fluids -= ONE_HEALTH_BAR;
            }

            //if the diarrhoea or vomiting event happened above, don't adjust the calories and fluids here
            if (vomitting || poopy)
                return;

            // The cooking multiplier applies only to calories and the result is truncated, e.g.
            // 150 × 1.25 = 187.5 becomes 187; the hunger and thirst updates clamp the totals on
            // the next frame.
            calorieGain = (int)(calorieGain * _player.PlayerSkills.CookingMultiplier);

            _calories += calorieGain;
            _fibres += fibresGain;
            _proteins += proteinsGain;
            _fats += fatGain;
            _fluids += fluidGain;
        }

        /// <summary>
        /// records food eaten and checks to see if the player should get sick, returns true if it is time to sick
        /// </summary>
        /// <param name="type">the type of food</param>
        /// <returns>should the player "sick"</returns>
        private bool CheckDiarrhoea(InteractiveType type)
        {
            // Records are created lazily with a threshold of three servings, and the timestamp is
            // refreshed on every serving.
            FoodRecord record;
            // A food type gets its record the first time it is eaten; the third serving within
            // 10 game minutes of the last one (see UpdateFoods_InvokeRepeating) makes the player sick.
            if (!_foodRecords.TryGetValue( type, out record ))
                _foodRecords.Add( type, record = new FoodRecord { AmountSick = 3 } );
            if (record != null)
            {
                record.AmountEaten++;
                record.LastTimeEaten = GameTime.Now;
                return record.AmountEaten >= record.AmountSick;
            }
            return false;
        }

        private void Poop(float poopTime = 3f)
        {
            // Killing the previous handle first keeps only one poop sequence active at a time.
            Timing.KillCoroutines(_poopSequence);
            _poopSequence = Timing.RunCoroutine(Poop_Sequence(poopTime));
        }

        private IEnumerator<float> Poop_Sequence( float poopTime )
        {
            // Eating is blocked for the whole sequence; after a 2 second delay the player is
            // marked busy, and DIARRHOEA is applied once the poop time has passed.
            CanEat = false;
            yield return Timing.WaitForSeconds(2.0f);
            // IsBusy is used as a counter, so the increment and decrement here pair up around the
            // wait.
            _player.Movement.IsBusy++;
            OnPoisoned();
            OnPooped(poopTime);

            yield return Timing.WaitForSeconds(poopTime);
            ApplyStatusEffect(StatusEffect.DIARRHOEA);
            _player.Movement.IsBusy--;
            CanEat = true;
        }

        private void Vomit(float vomitTime = 3f)
        {
            Timing.KillCoroutines(_vomitSequence);
            _vomitSequence = Timing.RunCoroutine(Vomit_Sequence(vomitTime));
        }
        private IEnumerator<float> Vomit_Sequence( float vomitTime )
        {
            // Same timing as the poop sequence but with no status effect applied at the end.
            CanEat = false;
            yield return Timing.WaitForSeconds(2.0f);
            _player.Movement.IsBusy++;
            OnPoisoned();
            OnVomited(vomitTime);
            yield return Timing.WaitForSeconds(vomitTime);
            _player.Movement.IsBusy--;
            CanEat = true;
        }
        #endregion

        #region Death
        private void Knockout(string cause = "")
        {
            // Invincible players and those already knocked out are ignored, so the ragdoll is
            // spawned only once.
            if (Invincible)
                return;

            if (_knockedOut)
                return;

            _knockedOut = true;
            _player.Movement.IsBusy++;

            //attach ragdoll instead of having it premade
            var ragdoll = UnityEngine.Object.Instantiate(_player.Character.CharacterFirstPerson.PlayerRagdoll);
            ragdoll.transform.position = transform.position;
            _player.Character.CharacterFirstPerson.AnimController.transform.CopyTransformsToRecursive(ragdoll.transform);

            ragdoll.Initialize(_player);

            _player.Movement.ResetChecks();

            // The player object is disabled and the camera follows the ragdoll joint until Revive
            // re-enables it and resets the camera.
            _player.transform.gameObject.SetActive(false);

            _player.PlayerCamera.CameraMovement.SetCameraTarget(ragdoll.RagdollCameraJoint);
            PlayerRegistry.PlayerKnockedOut(_player);
        }

        public void Die()
        {
        }
        
        /// <summary>
        /// Moves the player to the given transform, taking only its yaw while keeping the player's
        /// own pitch and roll; e.g. a target yaw of 90 leaves the player facing 90 degrees.
        /// </summary>
        public void Revive(Transform RagdollRevivePos)
        {
            _knockedOut = false;

            _player.transform.position = RagdollRevivePos.position;

            _player.transform.rotation = Quaternion.Euler(_player.transform.eulerAngles.x, RagdollRevivePos.eulerAngles.y, _player.transform.eulerAngles.z);

            _player.transform.gameObject.SetActive(true);

            _player.Movement.ResetChecks();

            _player.Character.PlayingEventAnimation = false;

            _player.PlayerCamera.CameraMovement.ResetCameraTarget();

            Reset_Vitals();
        }

        private void Reset_Vitals()
        {
            // Negative effects are removed one by one, so a PlayerEffectRemoved event fires for
            // each of them.
            RemoveNegativeStatusEffects();

            // Vitals below 100 are raised to 100 and higher values are kept, e.g. 30 health
            // becomes 100 and 400 calories stay 400.
            var minLimit = 100f;

            // Oxygen is reset to the unscaled maximum; the clamp in UpdateOxygen only lowers
            // values, so a PhysicalMultiplier above 1 leaves room to refill.
            _oxygen = _maxOxygen;

            if (_sleep < minLimit)
                _sleep = minLimit;

            if (_health < minLimit)
                _health = minLimit;

            if (_calories < minLimit)
                _calories = minLimit;

            if (_fluids < minLimit)
                _fluids= minLimit;

            // Runs one pass of the vitals update right away with healthy set to true.
            UpdateVitals();
        }
        #endregion

        public bool HasStatusEffect( PlayerEffect effect )
        {
            // Membership follows the set's comparer.
            return _playerEffects.Contains(effect);
        }

        public bool ApplyStatusEffect(PlayerEffect effect)
        {
            // Invincibility blocks every effect, including positive ones such as health
            // regeneration.
            if (Invincible)
                return false;

            var result = _playerEffects.Add(effect);

            if (result)
            {
                // The start time set here is what Update measures Duration against when it expires
                // the effect.
                effect.StartedTime = GameTime.Now;
                OnPlayerEffectApplied(effect);

                if (!effect.PositiveEffect)
                    EventManager.RaiseEvent(new AddStatsEvent(_player.Id, new Stats { StatusEffects = 1 }));

                var underwater = _player.Movement.IsUnderwater;
                var gender = _player.Gender;

                // Effect names pick a voice line; BROKEN_BONES also removes SPLINT, and POISON
                // also raises Poisoned.
                switch (effect.Name)
                {
                    case "HEALTH_REGENERATION":
                        break;
                    case "SUNBLOCK":
                        _speech.Play("STATUS_SUNBLOCK", gender, underwater);
                        break;
                    case "SHARK_REPELLENT":
                        break;
                    case "BOOST_BREATH":
                        _speech.Play("STATUS_BREATH", gender, underwater);
                        break;
                    case "BROKEN_BONES":
                        RemoveStatusEffect(StatusEffect.SPLINT);
                        _speech.Play("STATUS_BROKEN_BONES", gender, underwater);
                        break;
                    case "POISON":
                        _speech.Play("STATUS_POISON", gender, underwater);
                        OnPoisoned();
                        break;
                    case "ILLNESS":
                        _speech.Play("STATUS_ILLNESS", gender, underwater);
                        break;
                    case "HYPOTHERMIA":
                        _speech.Play("STATUS_HYPOTHERMIA", gender, underwater);
                        break;
                    case "DEHYDRATION":
                        _speech.Play("STATUS_DEHYDRATION", gender, underwater);
                        break;
                    case "STARVING":
                        _speech.Play("STATUS_STARVING", gender, underwater);
                        break;
                    case "BLEEDING":
                        _speech.Play("STATUS_BLEEDING", gender, underwater);
                        break;
                    case "TIRED":
                        _speech.Play("STATUS_TIRED", gender, underwater);
                        break;
                    case "DIARRHOEA":
                        _speech.Play("STATUS_DIARRHOEA", gender, underwater);
                        break;
                    case "MALNUTRITION":
                        _speech.Play("STATUS_MALNUTRITION", gender, underwater);
                        break;
                }
            }

            return result;
        }

        public bool RemoveStatusEffect(PlayerEffect effect)
        {
            // The removed event fires only when the effect was present, so the per-frame remove
            // calls raise nothing when the effect is already gone.
            var result = _playerEffects.Remove(effect);
            if (result)
                OnPlayerEffectRemoved(effect);

            return result;
        }

        private void RemoveNegativeStatusEffects()
        {
            // ToList takes a snapshot so removing effects does not disturb the enumeration.
            foreach (var effect in _playerEffects.Where(effect => !effect.PositiveEffect).ToList())
                RemoveStatusEffect(effect);
        }

        public IList<string> GetStatusEffects()
        {
            return _playerEffects.Select(effect => effect.DisplayName).ToList();
        }

        public IList<string> GetNegativeStatusEffects()
        {
            return _playerEffects.Where(effect => !effect.PositiveEffect).Select(effect => effect.DisplayName).ToList();
        }

        public IList<string> GetStatusEffectsWatch()
        {
            // Prefixes each name with + for positive or - for negative effects.
            return _playerEffects.Select(effect => (effect.PositiveEffect ? "+ " : "- ") + effect.DisplayName).ToList();
        }

        #region Save
        public JObject Save()
        {
            var data = new JObject();
            // Stamina, nutrients and effect start times are not written, so Load keeps their
            // current values and restarts effects from now.
            data.AddField("player_health", JSerializer.Serialize(_health));
            data.AddField("playerCalorie", JSerializer.Serialize(_calories));
            data.AddField("playerBodyfluid", JSerializer.Serialize(_fluids));
            data.AddField("playerBreath", JSerializer.Serialize(_oxygen));
            data.AddField("playerBodytemp", JSerializer.Serialize(bodyTemperature));
            data.AddField("Sleep", JSerializer.Serialize(_sleep));

            // Scene effects are keyed by their type name and skipped when their Save returns null.
            if(_scenePlayerEffects != null && _scenePlayerEffects.Length > 0)
            {
                var playerEffectData = new JObject();
                for (int i = 0; i < _scenePlayerEffects.Length; i++)
                {
                    var effect = _scenePlayerEffects[i];
                    var effectData = effect.Save();
                    if (effectData != null)
                        playerEffectData.AddField(effect.GetType().Name, effectData);
                }
                data.AddField("ScenePlayerEffects", playerEffectData);
            }

            //Save player effect
            var effectListData = new JObject();
            int index = 0;
            foreach (var effect in _playerEffects)
            {
                var effectData = effect.Save();
                // Keys such as "[0]PlayerEffect" follow the set's enumeration order; Load reads
                // the children by position rather than by key.
                effectListData.AddField(string.Format("[{0}]PlayerEffect", index), effectData);
                index++;
            }

            data.AddField("PlayerEffects", effectListData);

            return data;
        }

        public void Load(JObject data)
        {
            if (data != null && !data.IsNull())
            {
                // The six vitals are read back under the same keys Save writes them with.
                var _temp = data.GetField("player_health").GetValue<float>();
                _health = _temp;

                var _temp2 = data.GetField("playerCalorie").GetValue<float>();
                _calories = _temp2;

                var _temp3 = data.GetField("playerBodyfluid").GetValue<float>();
                _fluids = _temp3;

                var _temp4 = data.GetField("playerBreath").GetValue<float>();
                _oxygen = _temp4;

                var _temp6 = data.GetField("playerBodytemp").GetValue<float>();
                bodyTemperature = _temp6;

                var _temp8 = data.GetField("Sleep").GetValue<float>();
                _sleep = _temp8;

                if(_scenePlayerEffects!=null && _scenePlayerEffects.Length > 0)
                {
                    var spEffectData = data.GetField("ScenePlayerEffects");
                    if(spEffectData != null && !spEffectData.IsNull())
                    {
                        for (int i = 0; i < _scenePlayerEffects.Length; i++ )
                        {
                            var effect = _scenePlayerEffects[i];
                            // Each scene effect receives the data stored under its own type name.
                            var effectData = spEffectData.GetField(effect.GetType().Name);
                            effect.Load(effectData);
                        }
                    }
                }

                var effectListData = data.GetField("PlayerEffects");
                if (effectListData != null && !effectListData.IsNull() && effectListData.Children.Count > 0)
                {
                    for (int i = 0; i < effectListData.Children.Count; i++ )
                    {
                        // No start time is saved, so a loaded effect starts now; it is added
                        // directly and raises only the applied event, without stats or speech.
                        var effect = new PlayerEffect();
                        var effectData = effectListData.Children[i];

                        if (effect.Load(effectData))
                        {
                            effect.StartedTime = GameTime.Now;
                            // An effect that is equal under the set's comparer to one already
                            // present is only logged.
                            if (_playerEffects.Add(effect))
                                OnPlayerEffectApplied(effect);
                            else
                                Debug.Log("Statistics::Load:: Effect already added.", this);
                        }
                        else
                            Debug.LogError("Statistics::Load:: Error loading effect.", this);
                    }
                }

                Debug.Log("Statistics::Load:: Loaded.", this);
            }
            else
            {
                Debug.LogError("Statistics::Load:: Save data was null or empty.", this);
            }
        }
        #endregion

        /// <summary>
        /// Mutable per food type record: the serving count, the threshold that triggers diarrhoea,
        /// and the game time of the last serving.
        /// </summary>
        private class FoodRecord
        {
            public int AmountEaten;
            public int AmountSick;
            public DateTime LastTimeEaten;
        }
    }
}
