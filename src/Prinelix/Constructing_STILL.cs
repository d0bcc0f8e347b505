/*
 * Models a still that burns fibre over game time to fill its water collector. Fibre ranges from
 * zero to four, and while the collecting coroutine runs, each game hour burns one unit and raises
 * Collected with the amount burned, unless the collector is full. Heavy rain (humidity near 100)
 * keeps collecting running even with no fibre; it raises Collected with 1 each hour and burns
 * nothing. Players add leaves or palm fronds one at a time. After a level loads, the hours since
 * the save are replayed through Still_Collected, so time spent unloaded still burns fibre.
 */
using System;
using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.Utilities;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using MEC;
using UnityEngine;
using UnityEngine.Events;
using Prinelix.UI;

namespace Prinelix
{
	public class Constructing_STILL : Constructing, IInteractable
	{
		private const float DECREMENT_INTERVAL_HOURS = 1f;
		private const int DECREMENT_UNIT = 1;
		private const int MAX_FIBRE = 4;
		
		[PREFAB_PROCESSOR_GetComponentInChildren]
		[SerializeField]
		private Constructing_STILL_COLLECTOR _collector;
		
		[HideInInspector]
		public UnityEvent StartedCollecting;
		[HideInInspector]
		public UnityEvent StoppedCollecting;
		[HideInInspector]
		public FloatUnityEvent Collected;
		[HideInInspector]
		public UnityEvent Refilled;
		
		private CoroutineHandle _collectingSequence;
		
		private float _collectingTimer;
		/// <summary>
		/// Starts at one, so Place starts collecting on a newly placed still.
		/// </summary>
		private int _fibre = 1;

		/// <summary>
		/// Set by a weather event with humidity about 100 and cleared when the weather stops; it
		/// lets collecting run with no fibre.
		/// </summary>
		private bool _isRaining;
		
		[SerializeField]
		private ParticleSystem _splashParticle;
		
		[SerializeField]
		private GameObject[] _fibreProxies;
		
		public bool CanInteract {get; set;} = true;
		public Constructing_STILL() : base()
		{
		}

		public IconType Type { get { return IconType.Fuel; } }

		public float GetValue()
		{
			// Fill fraction for the fuel icon, for example 2 of 4 fibres gives 0.5.
			return _fibre / (float)MAX_FIBRE;
		}
		
		public string GetInteractionDescription(int playerId, IBase obj)
		{
			// Nothing can be added when the still is full or when the player holds nothing.
			if (_fibre == MAX_FIBRE || obj.IsNullOrDestroyed())
			{
				return string.Empty;
			}
			
			if (IsRefillable(obj))
			{
				return "ITEM_INTERACTION_DESCRIPTION_ADD_FIBRE";
			}

			return string.Empty;
		}

		public override void Place()
		{
			base.Place();
			
			if (_fibre > 0)
			{
				StartCollecting();
			}
			
			Reposition_Fibres();
		}
		
		protected override void Start()
		{
			base.Start();
			
			if (Singleton<AtmosphereStorm>.Instance != null)
			{
				Singleton<AtmosphereStorm>.Instance.WeatherStarted += this.AtmosphereStorm_WeatherStarted;
				Singleton<AtmosphereStorm>.Instance.WeatherStopped += this.AtmosphereStorm_WeatherStopped;
				
				// Weather that began before this still existed is replayed so that rain takes
				// effect at once.
				if (Singleton<AtmosphereStorm>.Instance.CurrentWeatherEvent != null)
				{
					AtmosphereStorm_WeatherStarted(Singleton<AtmosphereStorm>.Instance.CurrentWeatherEvent);
				}
			}
		}
		
		private void OnDestroy()
		{
			// The MEC coroutine is not tied to this component, so it is stopped explicitly here.
			Timing.KillCoroutines(_collectingSequence);
			
			StartedCollecting.RemoveAllListeners();
			StoppedCollecting.RemoveAllListeners();
			Collected.RemoveAllListeners();
			Refilled.RemoveAllListeners();
			
			StartedCollecting = null;
			StoppedCollecting = null;
			Collected = null;
			Refilled = null;
			
			if (Singleton<AtmosphereStorm>.Instance != null)
			{
				Singleton<AtmosphereStorm>.Instance.WeatherStarted -= this.AtmosphereStorm_WeatherStarted;
				Singleton<AtmosphereStorm>.Instance.WeatherStopped -= this.AtmosphereStorm_WeatherStopped;
			}
		}
		
		private void AtmosphereStorm_WeatherStarted(WeatherEvent weather)
		{
			if (Mathf.Approximately(weather.Humidity, 100f))
			{
				_isRaining = true;
				StartCollecting();
			}
		}
		
		private void AtmosphereStorm_WeatherStopped()
		{
			_isRaining = false;
		}

		private void StartCollecting()
		{
			// Returns when there is nothing to burn and no rain, or when the sequence is already
			// running, so repeated calls never start a second loop.
			if ((_fibre == 0 && !_isRaining) || _collectingSequence.IsRunning)
			{
				return;
			}
			
			if (_splashParticle != null)
			{
				_splashParticle.Play();
			}
			
			_collectingSequence = Timing.RunCoroutine(Boil_Sequence());
			StartedCollecting?.Invoke();
		}

		private void StopCollecting()
		{
			if (!_collectingSequence.IsRunning)
			{
				return;
			}
			
			if (_splashParticle != null)
			{
				_splashParticle.Stop();
			}
			
			Timing.KillCoroutines(_collectingSequence);
			StoppedCollecting?.Invoke();
			
			// Time already counted toward the current hour is discarded, so a restart waits a full
			// hour.
			_collectingTimer = 0f;
		}
			
		private IEnumerator<float> Boil_Sequence()
		{
			while (true)
			{
				// Runs once per frame (yield 0f) and adds the game hours since the last frame;
				// once the total passes one hour, the timer resets to zero and one unit is burned.
				_collectingTimer += GameTime.DeltaTimeHour;
				
				if (_collectingTimer > DECREMENT_INTERVAL_HOURS)
				{
					_collectingTimer = 0f;
					Boil(DECREMENT_UNIT);
				}

				yield return 0f;
			}
		}
		
		private void Boil(int units)
		{
			// A full collector pauses burning: no fibre is used and no Collected event is raised,
			// but the coroutine keeps running.
			if (_collector.Water >= _collector.MaxWater)
			{
				return;
			}
			
			if (_isRaining)
			{
				// Rain yields one unit per call whatever units asks for, and fibre is left
				// untouched.
				Collected?.Invoke(1f);
				return;				
			}
			
			// Burns at most what is left; for example, 3 requested with 1 fibre burns 1, reaches
			// zero and stops collecting.
			int decreaseFinalUnit = Mathf.Min(_fibre, units);
			
			if (decreaseFinalUnit > 0)
			{
				_fibre -= decreaseFinalUnit;
				_fibre = Mathf.Clamp(_fibre, 0, MAX_FIBRE);
				
				if (_fibre == 0)
				{
					StopCollecting();
				}
				
				Collected?.Invoke(decreaseFinalUnit);
			}
			
			Reposition_Fibres();
		}
		
		private void Refill()
		{
			if (_fibre == MAX_FIBRE)
			{
				return;
			}
			
			// Each refill adds one fibre, and the StartCollecting call below restarts the loop if
			// it had stopped at zero.
			_fibre += 1;
			_fibre = Mathf.Clamp(_fibre, 0, MAX_FIBRE);

			Refilled?.Invoke();
			
			StartCollecting();
			
			Reposition_Fibres();
		}
		
		public bool Interact(IPlayer player)
		{
			return false;
		}
		
		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			if (_fibre == MAX_FIBRE)
			{
				return false;
			}
			
			if (IsRefillable(obj))
			{
				// The held leaves or frond is taken from the hand and destroyed before the fibre
				// is added.
				player.Holder.ReleaseAndDestroyCurrent();
				Refill();
				return true;
			}
			
			return Interact(player);		
		}
		
		private bool IsRefillable(IBase obj)
		{
			return obj.CraftingType.InteractiveType == InteractiveType.CRAFTING_LEAVES ||
			       obj.CraftingType.InteractiveType == InteractiveType.CRAFTING_PALM_FROND;
		}
		
		private void Reposition_Fibres()
		{
			// Shows the first _fibre proxies and hides the rest; for example, 2 fibres show slots
			// 0 and 1.
			for (int i = 0; i < MAX_FIBRE; i++)
			{
				bool active = false;

				if (i < _fibre)
				{
					active = true;
				}
				
				_fibreProxies[i].SetActive(active);
			}
		}

		/// <summary>
		/// Catches up on hours that passed while unloaded. With 2.5 hours and 3 fibre, toBoil is 2,
		/// so Boil burns 2 and leaves 1 (unless the collector is full). The remaining 0.5 becomes
		/// the collecting timer, so the next unit burns after another half hour.
		/// </summary>
		private void Still_Collected(float hours)
		{
			float unit = hours / DECREMENT_UNIT;
			int toBoil = Mathf.FloorToInt(unit);
			
			Boil(toBoil);
			
			if (_fibre > 0)
			{
				float offlineTimeLeft = unit - toBoil;
				_collectingTimer = offlineTimeLeft / DECREMENT_INTERVAL_HOURS;
				StartCollecting();
			}
		}
		
		#region Save & Load
		
		public override JObject Save()
		{
			JObject json = base.Save();
			
			json.AddField("Fibre", _fibre);
			// Stores the moment of saving rather than a remaining time; Load measures the hours
			// since then.
			json.AddField("TimeLeft", JSerializer.Serialize(GameTime.Now));
	
			JObject collectorData = SavingUtilities.Save(_collector);
			if (collectorData != null) json.AddField("Collector", collectorData);
			
			return json;
		}
		
		public override void Load(JObject data)
		{
			base.Load(data);

			var fibre = data.GetField("Fibre");
			if (fibre != null) _fibre = fibre.GetValue<int>();
			
			var collector = data.GetField("Collector");
			if (collector != null) SavingUtilities.Load(_collector, collector);
			
			// Deferred to the loader's post-loading step, so the catch-up runs after the level has
			// finished loading.
			LevelLoader.CurrentLoader.PostLoading.Add(() => {
				var timeLeft = data.GetField("TimeLeft");
				if (timeLeft != null)
				{
					DateTime left = JSerializer.Deserialize<DateTime>(timeLeft);
					float hoursLeft = GameTime.GetHoursSince(left);
					Still_Collected(hoursLeft);
				}
			});
		}
		
		#endregion
	}
}
