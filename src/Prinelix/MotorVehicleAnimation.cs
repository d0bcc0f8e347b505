/*
 * Sets the operator's Vehicle_Pose animator integer to 4 while operating and back to 0 when
 * operating stops.
 */
using UnityEngine;

namespace Prinelix
{
	public class MotorVehicleAnimation : VehicleAnimation<MotorVehicleMovement>
	{
		protected override void VehicleMovement_Operated(bool active)
		{
			base.VehicleMovement_Operated(active);

			VehicleMovement.Operator.Character.SetInteger("Vehicle_Pose", active ? 4 : 0);
		}
	}
}
