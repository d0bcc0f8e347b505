/*
 * Links a placed structure to its movement component. Interact first tries to start operating and
 * records this vehicle on the player's movement; if that is refused, it tries to stop and clears
 * the record. Place and Load both hand the structure's rigidbody to the movement component, Load
 * deferring it to the level loader's deferred step. An optional wall collider is enabled only
 * around base placement and is switched on before destruction.
 */
using UnityEngine;
using UnityEngine.Serialization;

using Prinelix.Serialization.Json;

namespace Prinelix.Crafting
{
	public class Constructing_VEHICLE : Constructing, IVehicle
	{
		[SerializeField]
		bool _canInteract;

		public bool CanInteract
		{
			get { return _canInteract; }
			set { _canInteract = value; }
		}

		/// <summary>
		/// The prefab processor attribute fills this by component lookup; FormerlySerializedAs
		/// keeps data serialized under the name _vehicle.
		/// </summary>
		[SerializeField]
		[PREFAB_PROCESSOR_GetComponent]
		[FormerlySerializedAs("_vehicle")]
		VehicleMovementBase _vehicleMovement;

		[SerializeField]
		Collider _wallCollider;

		public virtual string GetInteractionDescription(int playerId, IBase obj)
		{
			// An overturned, idle vehicle offers no interaction, but one still being operated can
			// be left.
			if (_vehicleMovement.IsOverturned() && !VehicleMovement.Operating)
			{
				return string.Empty;
			}
			return "ITEM_INTERACTION_DESCRIPTION_OPERATE";
		}

		/// <summary>
		/// Currently enabled VehicleMovementBase component
		/// </summary>
		public VehicleMovementBase VehicleMovement
		{
			get { return _vehicleMovement; }
		}

		public virtual bool Interact(IPlayer player)
		{
			// Stopping is tried only when starting is refused, and false means neither succeeded.
			bool ret = _vehicleMovement.StartOperating(player);
			if (ret)
			{
				player.Movement.Vehicle = this;
				return true;
			}

			ret = _vehicleMovement.StopOperating(player);
			if (ret)
			{
				player.Movement.Vehicle = null;
				return true;
			}

			return false;
		}

		public virtual bool InteractWithObject(IPlayer player, IBase obj)
		{
			return Interact(player);
		}

		public override void Place()
		{
			// The wall collider is on only for the duration of base.Place.
			if (_wallCollider)
				_wallCollider.enabled = true;

			base.Place();

			if (_wallCollider)
				_wallCollider.enabled = false;

			// Assigned after base.Place, once placement has run.
			VehicleMovement.Rigidbody = Structure.rigidbody;
		}

		public override void Destroy()
		{
			if (_wallCollider)
				_wallCollider.enabled = true;

			base.Destroy();
		}

		protected override Placement CheckPlacement(Placement placement)
		{
			// Any placement is accepted unchanged.
			return placement;
		}

		public override void Load(JObject data)
		{
			base.Load(data);
			// Queued on the level loader instead of assigned during Load.
			global::LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
			{
				VehicleMovement.Rigidbody = Structure.rigidbody;
			});
		}
	}
}
