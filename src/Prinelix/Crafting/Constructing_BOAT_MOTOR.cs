/*
 * Adds fuel to a vehicle construction for boats. Awake casts the movement component to a fuel
 * holder, and that holder drives four things: the fuel fraction shown as an attribute, the refuel
 * branch of the interaction text, the refuel branch of interaction, and the saved fuel value. A
 * jerrycan with fuel refuels the motor when the tank can take more; any other object falls through
 * to the base start/stop behaviour. Save writes the fuel level after the base data, and Load
 * refills with it after base loading.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
	/// <summary>
	/// <see cref="Constructing"/> for boat motors
	/// </summary>
	public class Constructing_BOAT_MOTOR : Constructing_VEHICLE, IHaveAttribute
	{
		/// <summary>
		/// Assigned in Awake by a cast, so a movement component that does not implement IHaveFuel
		/// throws InvalidCastException there.
		/// </summary>
		IHaveFuel _movementFuel;

		public IconType Type
		{
			get { return IconType.Fuel; }
		}

		/// <summary>
		/// Fraction of capacity, e.g. 15 fuel in a 60 capacity tank gives 0.25.
		/// </summary>
		public float GetValue()
		{
			return _movementFuel.Fuel / _movementFuel.FuelCapacity;
		}

		public override string GetInteractionDescription(int playerId, IBase obj)
		{
			string ret = base.GetInteractionDescription(playerId, obj);
			// An empty base description means no interaction is offered, and it is passed on
			// unchanged.
			if (string.IsNullOrEmpty(ret))
				return ret;

			if (VehicleMovement.IsOverturned() && !VehicleMovement.Operating)
			{
				return string.Empty;
			}

			// A jerrycan yields only the refuel text or nothing, never engine text; refuel needs
			// room in the tank and fuel in the can, the same tests InteractWithObject uses.
			if (!obj.IsNullOrDestroyed() && obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
			{
				if (_movementFuel.CanRefill())
				{
					var j = obj as InteractiveObject_FUELCAN;
					if (j != null && j.Fuel > 0)
					{
						return "ITEM_INTERACTION_DESCRIPTION_REFUEL";
					}
				}
				return string.Empty;
			}

			var player = PlayerUtilities.GetPlayerFromId(playerId);
			// While running, only the operator sees the stop prompt and other players get nothing.
			if (VehicleMovement.Operating)
			{
				return VehicleMovement.Operator == player ?
					"ITEM_INTERACTION_DESCRIPTION_STOP_ENGINE" : string.Empty;
			}
			return "ITEM_INTERACTION_DESCRIPTION_START_ENGINE";		
		}

		protected override void Awake()
		{
			_movementFuel = (IHaveFuel)VehicleMovement;
			base.Awake();
		}

		public override bool InteractWithObject(IPlayer player, IBase obj)
		{
			if (!obj.IsNullOrDestroyed() && obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
			{
				if (_movementFuel.CanRefill())
				{
					var j = obj as InteractiveObject_FUELCAN;
					if (j != null && j.Fuel > 0)
					{
						// The can transfers its fuel into the motor's fuel holder.
						j.Fill(_movementFuel);
						return true;
					}
				}
				// A jerrycan that cannot refuel does not fall through to starting or stopping the
				// engine.
				return false;
			}

			return base.InteractWithObject(player, obj);			
		}

		public override JObject Save()
		{
			JObject ret = base.Save();
			ret.AddField("Fuel", _movementFuel.Fuel);
			return ret;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			JObject jFuel = data.GetField("Fuel");
			// Data without a Fuel field leaves the current fuel level as it is.
			if (jFuel != null)
			{
				float fuel = jFuel.GetValue<float>();
				_movementFuel.Refill(fuel);
			}
		}
	}
}
