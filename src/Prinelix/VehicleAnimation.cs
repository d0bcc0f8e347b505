using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Base of a vehicle's animation: hears its movement's operated event and hands it to the
	/// subclass.
	/// </summary>
	public class VehicleAnimation<TVehicleMovement> : MonoBehaviour where TVehicleMovement : VehicleMovementBase
	{
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private TVehicleMovement _vehicleMovement;

		protected TVehicleMovement VehicleMovement => _vehicleMovement;

		protected virtual void Start()
		{
			if (_vehicleMovement != null)
			{
				_vehicleMovement.Operated += VehicleMovement_Operated;
			}
		}

		protected virtual void OnDestroy()
		{
			if (_vehicleMovement != null)
			{
				_vehicleMovement.Operated -= VehicleMovement_Operated;
			}
		}

		protected virtual void VehicleMovement_Operated(bool active)
		{
		}
	}
}
