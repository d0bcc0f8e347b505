/*
 * Runs a single crop slot on a game-time schedule. Planting creates a plant through the
 * FarmingManager found in Awake. Water then drops by one every 24 game hours unless it is raining,
 * and the crop dies at zero. Initialize restarts the water and plant timers from the hours elapsed
 * since _lastDepleteTime, so hourly ticks and loading both resume the current cycle. Rain from the
 * storm singleton adds one water per game hour. Save and Load persist the plant type, plant data,
 * water and last depletion time.
 */
using UnityEngine;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using System;
using Prinelix;

namespace Prinelix.Crafting
{
    /// <summary>
    /// A plot for planting crops
    /// </summary>
    [RequireComponent(typeof(Farming_PLOT))]
    public class Plot : MonoBehaviour
    {
        /// <summary>
        /// Raised by CreateCrop with the plant type's name, both when planting and when a saved
        /// crop is loaded.
        /// </summary>
        public event Action<string> CropCreated;

        /// <summary>
        /// Length of one hydration cycle in game hours; each full cycle costs one water.
        /// </summary>
        private const float DEPLETE_INTERVAL_HOURS = 24;

        [SerializeField]
        private int _maxWater = 4;

        [SerializeField]
        private Transform _plantPosition;

        private IPlantFactory _plantFactory;
        private Plant _plant;

        /// <summary>
        /// Every change clamps this to 0 to _maxWater, and reaching 0 kills a growing crop.
        /// </summary>
        private int _water = 1;
        private bool _growing; //If growing, cannot add any new crops
        private bool _isRaining;

        /// <summary>
        /// Start of the current hydration cycle; elapsed hours are measured from here.
        /// </summary>
        private DateTime _lastDepleteTime;

        protected virtual void OnCropCreated(string name)
        {
            if (CropCreated == null) return;
            CropCreated(name);
        }

        private void Awake()
        {
            var plantFactory = FindObjectOfType<FarmingManager>();
            _plantFactory = plantFactory;
        }

        private void Start()
        {
            GameTime.Instance.HourChanged += GameTime_HourChanged;

            if (AtmosphereStorm.Instance != null)
            {
                AtmosphereStorm.Instance.WeatherStarted += AtmosphereStorm_WeatherStarted;
                AtmosphereStorm.Instance.WeatherStopped += AtmosphereStorm_WeatherStopped;

                // A storm that is already running when the plot starts is applied at once, because
                // its start event has already fired.
                if (AtmosphereStorm.Instance.CurrentWeatherEvent != null)
                {
                    AtmosphereStorm_WeatherStarted(AtmosphereStorm.Instance.CurrentWeatherEvent);
                }
            }
        }

        private void OnDestroy()
        {
            CropCreated = null;

            if (AtmosphereStorm.Instance != null)
            {
                AtmosphereStorm.Instance.WeatherStarted -= AtmosphereStorm_WeatherStarted;
                AtmosphereStorm.Instance.WeatherStopped -= AtmosphereStorm_WeatherStopped;
            }

            if (GameTime.Instance != null)
            {
                GameTime.Instance.HourChanged -= GameTime_HourChanged;
            }
        }

        /// <summary>
        /// Every game hour while growing, this reschedules both timers for the rest of the current
        /// cycle and also polls the plant once through Initialize.
        /// </summary>
        private void GameTime_HourChanged(float hours)
        {
            if (!_growing) return;

            //Reinitialize to account for hours that have passed
            float totalHours = GameTime.GetHoursSince(_lastDepleteTime);
            Initialize(totalHours);
        }

        private void AtmosphereStorm_WeatherStarted(WeatherEvent weather)
        {
            // Only a humidity of 100 counts as rain. PollRain first runs after one game hour and
            // then repeats every game hour.
            if (Mathf.Approximately(weather.Humidity, 100.0f))
            {
                _isRaining = true;
                var plantWaterFactor = 1;
                InvokeRepeating("PollRain_InvokeRepeating", GameTime.OneGameHour, plantWaterFactor * GameTime.OneGameHour);
            }
        }

        private void AtmosphereStorm_WeatherStopped()
        {
            _isRaining = false;

            // The string must match the method name, so renaming a poll method silently breaks its
            // InvokeRepeating and CancelInvoke calls.
            CancelInvoke("PollRain_InvokeRepeating");
        }

        public bool Growing { get { return _growing; } }

        public void Place()
        {
        }

        public bool Plant(Plantable plantable)
        {
            // A killed crop is no longer growing, so it passes this check and is cleared and
            // replaced.
            if (_growing) return false;

            ClearCrop();
            //Initialize values for a new crop
            _water = 1;

            CreateCrop(plantable.PlantType);
            // Initialize(0) takes the last branch, so the cycle starts now and the first depletion
            // is a full 24 game hours away.
            Initialize(0);

            return true;
        }

        private void CreateCrop(PlantType plantType)
        {
            //Plant a new crop
            _plant = _plantFactory.CreatePlant(plantType);
            _plant.transform.parent = this.gameObject.transform;
            _plant.transform.position = _plantPosition.position;
            _growing = true;

            OnCropCreated(plantType.ToString());
        }

        /// <summary>
        /// Reschedules the water and plant polls from the game hours already spent in the current
        /// cycle. For example, 10 hours gives a first poll after 14 hours and a cycle start 10
        /// hours back. Exactly 24 hours, like 0, takes the final branch and starts a fresh cycle.
        /// </summary>
        private void Initialize(float elapsed)
        {
            // Cancelling first means each call leaves just one pair of repeating invokes
            // scheduled.
            CancelInvoke("PollWater_InvokeRepeating");
            CancelInvoke("PollPlant_InvokeRepeating");

            float plantWaterFactor = DEPLETE_INTERVAL_HOURS;

            //In this case, either plant was just planted or plot was loaded,
            //and we had just enough hours to spawn plant but not deplete water
            if (elapsed > 0 && elapsed < DEPLETE_INTERVAL_HOURS)
            {
                float newElapsed = elapsed;
                plantWaterFactor = DEPLETE_INTERVAL_HOURS - newElapsed;

                //Keep track of how many hours elapsed since last time
                _lastDepleteTime = GameTime.Now.RemoveHours(newElapsed);
            }
            //If more than water time elapsed, deplete proper
            //amounts immediately and reset waterfactor
            else if (elapsed > DEPLETE_INTERVAL_HOURS)
            {
                //Deplete water once per hydration cycle in order to
                //consistently get the same number of waterings
                _water -= Mathf.FloorToInt(elapsed / DEPLETE_INTERVAL_HOURS);
                _water = Mathf.Clamp(_water, 0, _maxWater);

                // A crop whose water ran out during the elapsed time dies at once, and no timers
                // are scheduled.
                if (_water == 0)
                {
                    KillCrop();
                    return;
                }

                //Figure out how many partial hours are left of this cycle
                float totalDays = elapsed / DEPLETE_INTERVAL_HOURS;
                // Example: 50 hours gives 2.083 days, a leftover fraction of 0.083, newElapsed of
                // 2 hours and a first poll 22 hours away; 3 water first drops by floor(50/24) = 2
                // to 1.
                float hoursDecimalLeft = totalDays - Mathf.FloorToInt(totalDays);
                float newElapsed = hoursDecimalLeft * DEPLETE_INTERVAL_HOURS;

                //Finish this cycle's length
                plantWaterFactor = DEPLETE_INTERVAL_HOURS - newElapsed;

                //Keep track of how many hours elapsed since last time
                _lastDepleteTime = GameTime.Now.RemoveHours(newElapsed);
            }
            //Otherwise, set last deplete to now
            else
            {
                _lastDepleteTime = GameTime.Now;
            }

            // Both timers share the same first delay and 24-hour period. Multiplying by
            // GameTime.OneGameHour turns game hours into the seconds InvokeRepeating takes.
            InvokeRepeating("PollWater_InvokeRepeating", plantWaterFactor * GameTime.OneGameHour, DEPLETE_INTERVAL_HOURS * GameTime.OneGameHour);
            InvokeRepeating("PollPlant_InvokeRepeating", plantWaterFactor * GameTime.OneGameHour, DEPLETE_INTERVAL_HOURS * GameTime.OneGameHour);

            // The plant is polled once right away on every Initialize, in addition to the timed
            // polls.
            _plant.Poll();
        }

        private void PollRain_InvokeRepeating()
        {
            if (LevelLoader.IsLoading(this.gameObject)) return;

            if (_isRaining)
            {
                _water++;
                _water = Mathf.Clamp(_water, 0, _maxWater);
            }
        }

        private void PollPlant_InvokeRepeating()
        {
            if (LevelLoader.IsLoading()) return;

            if (!_growing || _plant == null) return;

            _plant.Poll();
        }

        private void PollWater_InvokeRepeating()
        {
            if (LevelLoader.IsLoading()) return;

            // Rain skips this depletion, and _lastDepleteTime is left unchanged.
            if (_isRaining) return;

            _water--;
            _water = Mathf.Clamp(_water, 0, _maxWater);

            // Starts the next cycle, so the hourly re-initialize measures from this depletion.
            _lastDepleteTime = GameTime.Now;

            if (_water == 0)
            {
                KillCrop();
            }
        }

        public bool WaterCrop(int amount)
        {
            // Water is only accepted while growing and below the maximum, and the result is
            // clamped; 3 water plus 4 at a maximum of 4 gives 4 and still returns true.
            if (_growing && _water < _maxWater)
            {
                _water += amount;
                _water = Mathf.Clamp(_water, 0, _maxWater);
                return true;
            }

            return false;
        }

        public bool ClearCrop()
        {
            if (_plant == null)
            {
                return false;
            }

            _plant.ClearFruit();
            _plantFactory.DestroyPlant(_plant);
            _plant = null;

            // Clearing leaves 0 water, and Plant then sets it back to 1 for the new crop.
            _water = 0;
            _growing = false;

            CancelInvoke("PollPlant_InvokeRepeating");
            CancelInvoke("PollWater_InvokeRepeating");

            return true;
        }

        private void KillCrop()
        {
            if (!_growing) return;

            // _plant is kept, so the dead plant stays on the plot and is still saved until
            // ClearCrop runs.
            _plant.Kill();

            _water = 0;
            _growing = false;

            CancelInvoke("PollPlant_InvokeRepeating");
            CancelInvoke("PollWater_InvokeRepeating");
        }

        public float GetNormalizedWater()
        {
            // For example, 3 water with a maximum of 4 gives 0.75.
            return _water / (float)_maxWater;
        }

        public JObject Save()
        {
            JObject o = new JObject();

            // Casting to object checks the plain reference and bypasses Unity's overloaded null
            // test, so a destroyed plant that is still referenced counts as present.
            PlantType plantType = ((object)_plant == null) ? PlantType.NONE : _plant.PlantType;
            o.AddField("PlantType", JSerializer.Serialize(plantType));

            // An empty plot saves only PlantType, which Load reads as nothing to restore.
            if (plantType == PlantType.NONE)
            {
                //Don't write anything
                return o;
            }

            //plants[0]
            JObject savedPlant;
            savedPlant = SavingUtilities.Save(_plant);
            if (savedPlant != null && !savedPlant.IsNull())
            {
                o.AddField("[0]Plant", savedPlant);
            }

            //plot
            o.AddField("Water", (float)_water);
            // Load replays the hours since this time through Initialize, so time that passed
            // between save and load still uses up water.
            o.AddField("LastDepleteTime", JSerializer.Serialize(_lastDepleteTime));

            return o;
        }

        public void Load(JObject data)
        {
            PlantType plantType = JSerializer.Deserialize<PlantType>(data.GetField("PlantType"));

            if (plantType == PlantType.NONE)
            {
                //Nothing was saved
                return;
            }

            // The crop is created before water is read, so a zero-water save still yields a dead
            // plant through KillCrop.
            CreateCrop(plantType);

            //plot
            _water = data.GetField("Water").GetValue<int>();

            //Death timeout
            if (_water == 0)
            {
                KillCrop();
                return;
            }

            //plants[0]
            JObject o = data.GetField("[0]Plant");
            // When the plant data is not at the top level, it is looked up inside a "Plants"
            // object.
            if (o == null)
            {
                JObject plants = data.GetField("Plants");
                o = plants.GetField("[0]Plant");
            }
            // If the plant data fails to load, the crop is removed and the plot stays empty with
            // no timers.
            if (!SavingUtilities.Load(_plant, o))
            {
                ClearCrop();
                return;
            }

            JObject val = data.GetField("LastDepleteTime");
            if (val != null && !val.IsNull())
            {
                _lastDepleteTime = JSerializer.Deserialize<DateTime>(val);
            }
            else //back compat
            {
                _lastDepleteTime = GameTime.Now;
            }

            float totalHours = GameTime.GetHoursSince(_lastDepleteTime);

            // Example: saved 30 hours ago with 2 water gives floor(30/24) = 1 lost, leaving 1
            // water and a next poll in 18 hours.
            Initialize(totalHours);
        }
    }
}
