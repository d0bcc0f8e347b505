/*
 * Stores up to 5 units of fuel that can be poured into a fuel can the player uses on it, and
 * reports its fill level as an attribute value. Fuel comes in through the IHaveFuel refill path
 * and goes out through Fill, which asks the can how much it took. Only the fuel amount is saved.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;
using Prinelix.Crafting;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix
{
	public class Constructing_FUEL_STILL_COLLECTOR : MonoBehaviour, IInteractable, IHaveAttribute, IHaveFuel, ISelectable, ISaveable, IBase
	{
		public IconType Type { get; } = IconType.Water;

		public bool CanInteract { get; set; } = true;
		#region FUEL

		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private Selecting _selecting;

		public float GetValue()
		{
			// Fill fraction, e.g. 2.5 fuel of 5 gives 0.5.
			return this._fuel / this.FuelCapacity;
		}

		public float FuelCapacity => 5;

		public float Fuel => this._fuel;

		private float _fuel;
		#endregion

		public string GetInteractionDescription(int playerId, IBase obj)
		{
			// An empty collector or a missing object gives no prompt; a jerrycan-type object is
			// offered a refill only if it can take more.
			if (_fuel == 0 || BravaNia.IsNullOrDestroyed(obj))
			{
				return String.Empty;
			}

			InteractiveType interactiveType = obj.CraftingType.InteractiveType;
			switch (interactiveType)
			{
				case InteractiveType.TOOLS_JERRYCAN:
					{
						InteractiveObject_FUELCAN fuelcan = obj as InteractiveObject_FUELCAN;
						if(fuelcan != null && fuelcan.CanRefill())
						{
							return "ITEM_INTERACTION_DESCRIPTION_REFILL";
						}
						else
						{
							return String.Empty;
						}
					}
				default:
					{
						return String.Empty;
					}
			}
		}

		#region ICRAFTABLE

		public CraftingType CraftingType { get; } = new CraftingType(AttributeType.None, InteractiveType.CRAFTING_FUEL_STILL_COLLECTOR);

		public string DisplayName
		{
			get
			{
				// The name is built once from the crafting type and then cached.
				if (string.IsNullOrEmpty(this._displayName))
				{
					this._displayName = this.CraftingType.ToString();
				}

				return this._displayName;
			}
		}
		private string _displayName = string.Empty;
		#endregion

		#region SELECTED
		public Selecting Selecting
		{
			get
			{
				return this._selecting;
			}
		}
		#endregion

		#region PARENTING
		public bool CanParent { get; set; } = false;
		#endregion

		#region TRANSFORM_PARENT
		public Transform TransformParent { get; set; }
		#endregion

		#region INTERACTION
		#region Mode
		public RaycastMode RaycastMode { get; }
		#endregion
		#endregion

		#region DAMAGE
		public bool IsDamageable => true;

		public DamageUnityEvent Damaged;

		private void OnDestroy()
		{
			Damaged.RemoveAllListeners();

			Damaged = null;
		}

		public void Damage(float damage, IBase damager)
		{
			// Damage does nothing here beyond raising Damaged with the amount and its source.
			Damaged?.Invoke(new DamageUnityEventArgs(damage, damager));
		}
		#endregion

		#region DESTROY
		public void Destroy()
		{
		}
		#endregion

		#region PARENT
		public void Parent()
		{
		}
		#endregion

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			if(BravaNia.IsNullOrDestroyed(obj))
			{
				return false;
			}

			InteractiveObject_FUELCAN fuelcan = obj as InteractiveObject_FUELCAN;
			// Only a fuel can that says it can be refilled is filled; anything else falls through
			// to Interact, which returns false.
			if(fuelcan != null && fuelcan.CanRefill())
			{
				Fill(fuelcan);
				return true;
			}

			return Interact(player);
		}

		/// <summary>
		/// Public entry that forwards to the interface method and drops the amount it took.
		/// </summary>
		public void Refill(float availableFuel)
		{
			((IHaveFuel)this).Refill(availableFuel);
		}

		float IHaveFuel.Refill(float availableFuel)
		{
			//Calculate missing amount of fuel.
			float missingFuel = this.FuelCapacity - this._fuel;

			//Take the min of amount of missing fuel, or available fuel.
			float delta = Mathf.Min(missingFuel, availableFuel);

			// Worked example: with 4 fuel and 3 available, missing is 1 and delta is 1, so fuel
			// ends at 5 and 1 is returned; zero or negative available fuel changes nothing.
			if (delta > 0)
			{
				this._fuel += delta;
				this._fuel = Mathf.Clamp(this._fuel, 0, this.FuelCapacity);
			}

			return delta;
		}

		public float Fill(IHaveFuel fuelable)
		{
			// Offers all stored fuel to the can, rounds the amount it took up to a whole unit and
			// removes that; e.g. 3.2 stored and 2 taken leaves 1.2, while 3.2 taken rounds to 4
			// and the clamp stops the result at 0.
			int fill = Mathf.CeilToInt(fuelable.Refill(this._fuel));
			if (fill > 0)
			{
				_fuel -= fill;
				_fuel = Mathf.Clamp(this._fuel, 0, this.FuelCapacity);
			}

			return fill;
		}

		public JObject Save()
		{
			JObject data = new JObject();

			data.AddField("Fuel", this._fuel);

			return data;
		}

		public void Load(JObject data)
		{
			// Restores the Fuel field written by Save.
			int fuel = data.GetField("Fuel").GetValue<int>();
			this._fuel = fuel;
		}
	}
}
