/*
 * A sail construction that switches its vehicle movement between raised and lowered on each
 * interaction. The movement drives the structure's rigidbody.
 */
using UnityEngine;
using Prinelix.Serialization.Json;

namespace Prinelix.Crafting
{
	public class Constructing_SAIL : Constructing, IInteractable, IVehicle
	{
		[PREFAB_PROCESSOR_GetComponentAttribute]
		[SerializeField]
		private VehicleMovementBase _vehicleMovement;

		[SerializeField]
		private SailVehicleAnimation _sailVehicleAnimation;

		private bool _raised;

		public bool CanInteract { get; set; } = true;

		string IInteractable.GetInteractionDescription(int playerId, IBase obj)
		{
			return _raised ? "ITEM_INTERACTION_DESCRIPTION_LOWER" : "ITEM_INTERACTION_DESCRIPTION_RAISE";
		}

		public VehicleMovementBase VehicleMovement => _vehicleMovement;

		public override void Place()
		{
			base.Place();

			// The movement is bound to the whole structure's rigidbody rather than to one of its
			// own.
			_vehicleMovement.Rigidbody = Structure.rigidbody;
		}

		public virtual bool Interact(IPlayer player)
		{
			// Each call flips _raised and passes the new state to Operate, so the first call
			// raises the sail.
			if(!_raised)
			{
				_vehicleMovement.Operate(player, true);
				_raised = true;

				return true;
			}
			else if(_raised)
			{
				_vehicleMovement.Operate(player, false);
				_raised = false;

				return true;
			}

			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			return Interact(player);
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			// The rigidbody is rebound during deferred loading, as Place does. The animation is
			// played with false, which matches _raised starting false.
			LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
				VehicleMovement.Rigidbody = Structure.rigidbody;
				_sailVehicleAnimation.PlaySailAnimation(false);
			});
		}
	}
}
