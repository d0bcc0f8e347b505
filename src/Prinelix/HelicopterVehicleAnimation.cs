/*
 * Extends the vehicle animation for helicopters: a warning light follows the movement's
 * engine-failure event, and the operator's Vehicle_Pose animator integer follows operating
 * changes.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
	public class HelicopterVehicleAnimation : VehicleAnimation<HelicopterVehicleMovement>
	{
		[SerializeField]
		private Light _warningLight;

		protected override void Start()
		{
			base.Start();
			if (VehicleMovement != null)
			{
				VehicleMovement.EngineFailed += VehicleMovement_EngineFailed;
			}
		}

		protected override void OnDestroy()
		{
			if (VehicleMovement != null)
			{
				VehicleMovement.EngineFailed -= VehicleMovement_EngineFailed;
			}
			base.OnDestroy();
		}

		protected override void VehicleMovement_Operated(bool active)
		{
			base.VehicleMovement_Operated(active);

			if (!active)
			{
				// Leaving the helicopter turns the light off even if the engine is still failed.
				_warningLight.enabled = false;
			}

			// Pose 2 while operating, 0 otherwise.
			VehicleMovement.Operator.Character.SetInteger("Vehicle_Pose", active ? 2 : 0);
		}

		private void VehicleMovement_EngineFailed(bool failed)
		{
			_warningLight.enabled = failed;
		}
	}
}
