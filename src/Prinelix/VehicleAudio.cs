using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Base of a vehicle's sounds: hears its movement's operated and using events and hands them to
	/// the subclass.
	/// </summary>
	public class VehicleAudio<TVehicleMovement> : MonoBehaviour where TVehicleMovement : VehicleMovementBase
	{
		[PREFAB_PROCESSOR_GetComponent]
		[SerializeField]
		private TVehicleMovement _vehicleMovement;

		protected TVehicleMovement VehicleMovement => _vehicleMovement;

		protected IAudioPlayer AudioPlayer => AudioManager.GetAudioPlayer();

		protected virtual void Start()
		{
			if (_vehicleMovement != null)
			{
				_vehicleMovement.Operated += VehicleMovement_Operated;
				_vehicleMovement.Using += VehicleMovement_Using;
			}
		}

		protected virtual void OnDestroy()
		{
			if (_vehicleMovement != null)
			{
				_vehicleMovement.Operated -= VehicleMovement_Operated;
				_vehicleMovement.Using -= VehicleMovement_Using;
			}
		}

		protected virtual void VehicleMovement_Operated(bool active)
		{
		}

		protected virtual void VehicleMovement_Using()
		{
		}
	}
}
