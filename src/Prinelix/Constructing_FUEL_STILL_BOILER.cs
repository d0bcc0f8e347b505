/*
 * Turns potatoes into a mash count from 0 to 4 and burns it down by one unit every two game hours
 * while the campfire on the same structure is lit. Place, or a deferred step queued by Load, hands
 * the campfire to Initialize, which subscribes to its start, stop and burned events. Starting runs
 * a per-frame coroutine that adds up game hours, while Fire_Burned consumes hours elapsed in bulk.
 * Boil is where the mash goes down, and it stops boiling once the mash reaches zero. The mash
 * count, the campfire's reference id and the collector's own data are saved together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MEC;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix
{
	public class Constructing_FUEL_STILL_BOILER : Constructing, IInteractable, IHaveAttribute, IBase
	{
		/// <summary>
		/// Game hours of burning per unit of mash, shared by the coroutine and Fire_Burned so both
		/// paths consume mash at the same rate.
		/// </summary>
		private const float DECREMENT_INTERVAL_HOURS = 2;
		private const int DECREMENT_UNIT = 1;
		private const int MAX_MASH = 4;

		[PREFAB_PROCESSOR_GetComponentInChildren]
		[SerializeField]
		private Constructing_FUEL_STILL_COLLECTOR _collector;

		private Construction_CAMPFIRE _fire = default;

		private CoroutineHandle _boilingSequence;
		private float _boilingTimer = 0;
		private int _mash = 0;

		[SerializeField] 
		private ParticleSystem _smokeParticle = default;

		[HideInInspector]
		public UnityEvent StartedBoiling;
		[HideInInspector]
		public UnityEvent StoppedBoiling;
		[HideInInspector]
		public FloatUnityEvent Boiled;
		[HideInInspector]
		public UnityEvent Refilled;

		public bool CanInteract { get; set; } = true;

		#region ATTRIBUTE
		public IconType Type => IconType.Fuel;

		public float GetValue()
		{
			// Fill fraction for the attribute icon, e.g. 3 of 4 mash gives 0.75.
			return _mash / (float)MAX_MASH;
		}
		#endregion

		public string GetInteractionDescription(int playerId, IBase obj)
		{
			// A full boiler or a missing held object gives no prompt; only a held potato does.
			if (_mash == MAX_MASH || BravaNia.IsNullOrDestroyed(obj))
			{
				return String.Empty;
			}

			InteractiveType interactiveType = obj.CraftingType.InteractiveType;

			switch (interactiveType)
			{
				case InteractiveType.FOOD_POTATO:
					{
						return "ITEM_INTERACTION_DESCRIPTION_ADD_MASH";
					}
				default:
					{
						return String.Empty;
					}
			}
		}

		public override void Place()
		{
			base.Place();

			Construction_CAMPFIRE campfire = this.Structure.GetConstruction<Construction_CAMPFIRE>();
			Initialize(campfire);
		}

		private void Initialize(Construction_CAMPFIRE fire)
		{
			this._fire = fire;
			this._fire.FireStarted += this.Fire_Started;
			this._fire.FireStopped += this.Fire_Stopped;
			this._fire.FireBurned += this.Fire_Burned;

			// FireStarted is not raised for a fire that is already lit, so boiling is started
			// directly here.
			if (this._fire.IsBurning)
			{
				Fire_Started();
			}
		}

		private void OnDestroy()
		{
			// The coroutine is killed first so it cannot call Boil after the events below are
			// cleared.
			Timing.KillCoroutines(this._boilingSequence);

			StartedBoiling.RemoveAllListeners();
			StoppedBoiling.RemoveAllListeners();
			Boiled.RemoveAllListeners();
			Refilled.RemoveAllListeners();

			StartedBoiling = null;
			StoppedBoiling = null;
			Boiled = null;
			Refilled = null;

			// Unsubscribes only if a fire was linked; a boiler that was never placed or loaded has
			// none.
			if (this._fire != null)
			{
				this._fire.FireStarted -= this.Fire_Started;
				this._fire.FireStopped -= this.Fire_Stopped;
				this._fire.FireBurned -= this.Fire_Burned;
			}
		}

		private void Fire_Started()
		{
			StartBoiling();
		}

		private void Fire_Stopped()
		{
			StopBoiling();
		}

		private void Fire_Burned(float hours)
		{
			// Worked example: 5 hours gives 2.5 units, so Boil(2) runs and, if mash remains, the
			// leftover 0.5 unit becomes 1 hour already on the timer.
			float units = hours / DECREMENT_INTERVAL_HOURS;

			int intUnits = Mathf.FloorToInt(units);
			Boil(intUnits);

			if (_mash > 0)
			{
				float remainder = units - intUnits;
				this._boilingTimer = remainder * DECREMENT_INTERVAL_HOURS;
			}
		}

		private void StartBoiling()
		{
			// With no mash there is nothing to boil, and a running sequence must not be started
			// twice, since Refill calls this after every potato.
			if (_mash == 0 || _boilingSequence.IsRunning)
			{
				return;
			}

			if (this._smokeParticle != null)
			{
				this._smokeParticle.Play();
			}

			this._boilingSequence = Timing.RunCoroutine(Boil_Sequence());

			StartedBoiling?.Invoke();
		}

		private void StopBoiling()
		{
			if (!this._boilingSequence.IsRunning)
			{
				return;
			}

			if (this._smokeParticle != null)
			{
				this._smokeParticle.Stop();
			}

			Timing.KillCoroutines(this._boilingSequence);

			StoppedBoiling?.Invoke();

			// Progress toward the next unit is thrown away when boiling stops.
			this._boilingTimer = 0;
		}

		private IEnumerator<float> Boil_Sequence()
		{
			while (true)
			{
				this._boilingTimer += GameTime.DeltaTimeHour;

				// Each time the hours added up pass 2, one unit is boiled and the timer starts
				// over from zero.
				if (this._boilingTimer > DECREMENT_INTERVAL_HOURS)
				{
					this._boilingTimer = 0;
					Boil(DECREMENT_UNIT);
				}

				yield return 0;
			}
		}

		private void Boil(int units)
		{
			// The decrease is capped at the mash available: with 1 mash and 2 units, delta is 1,
			// the mash reaches 0, boiling stops, and only then does Boiled report 1.
			int delta = Mathf.Min(this._mash, units);
			if (delta > 0)
			{
				this._mash -= delta;
				this._mash = Mathf.Clamp(this._mash, 0, MAX_MASH);

				if (this._mash == 0)
				{
					StopBoiling();
				}

				Boiled?.Invoke(delta);
			}
		}

		private void Refill()
		{
			if (this._mash == MAX_MASH)
			{
				return;
			}

			// One mash per potato; the early return when full keeps the count at 4 or below.
			this._mash++;
			this._mash = Mathf.Clamp(this._mash, 0, MAX_MASH);

			Refilled?.Invoke();

			// Restarts boiling after a refill if the fire is lit; StartBoiling ignores the call
			// when already running.
			if (this._fire.IsBurning)
			{
				Fire_Started();
			}
		}

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			// Returns false when full so the player keeps the potato.
			if (_mash == MAX_MASH)
			{
				return false;
			}

			if (obj.CraftingType.InteractiveType == InteractiveType.FOOD_POTATO)
			{
				// The held potato is destroyed before the mash is raised.
				player.Holder.ReleaseAndDestroyCurrent();

				Refill();
				return true;
			}

			return Interact(player);
		}

		public override JObject Save()
		{
			JObject data = base.Save();

			data.AddField("Mash", this._mash);
			// An unlinked fire is saved as an empty reference.
			data.AddField("Fire", this._fire != null ? this._fire.ReferenceId : String.Empty);

			JObject collectorData = SavingUtilities.Save(_collector);
			if (collectorData != null)
			{
				data.AddField("Collector", collectorData);
			}

			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			// Mash is restored without starting to boil; boiling begins only once Initialize links
			// the fire.
			int mash = data.GetField("Mash").GetValue<int>();
			this._mash = mash;

			JObject collectorData = data.GetField("Collector");
			if (collectorData != null)
			{
				SavingUtilities.Load(_collector, collectorData);
			}

			string fireReferenceId = data.GetField("Fire").GetValue<string>();
			// The campfire is looked up by reference id under this structure from the loader's
			// deferred list, after Load returns; if it is not found, the boiler stays unlinked and
			// an error is logged.
			LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
			{
				Construction_CAMPFIRE fire = ZoneUtilities.FindObject<Construction_CAMPFIRE>(this.Structure.transform, fireReferenceId);
				if (fire != null)
				{
					Initialize(fire);
				}
				else
				{
					Debug.LogError("Constructing_FUEL_STILL_BOILER::Load:: Error finding fire.");
				}
			});
		}
	}
}
