/*
 * Adds helicopter sounds on top of the vehicle audio, driven by the movement's engine-failure
 * event. On failure it starts a persistent near warning loop and a single far failure sound. On
 * restore it plays the failure sound again and stops the loop. The loop handle lives in one field
 * and is cleared by Stop, which also runs when operating ends and on destroy.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
	public class HelicopterVehicleAudio : VehicleAudio<HelicopterVehicleMovement>
	{
		[SerializeField]
		private AudioClip _warningAudioClip;

		[SerializeField]
		private AudioClip _engineFailedClip;

		/// <summary>
		/// Holds only the latest warning loop; Stop resets it to Empty.
		/// </summary>
		private AudioActorHandle _warningAudioHandle;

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
			// The warning loop is stopped before the event subscription is removed.
			Stop();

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
				Stop();
			}
		}

		private void VehicleMovement_EngineFailed(bool failed)
		{
			if (failed)
			{
				EngineFailed();
			}
			else
			{
				EngineRestored();
			}
		}

		private void EngineFailed()
		{
			_warningAudioHandle = AudioPlayer.Play3D(_warningAudioClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Persistent);
			AudioPlayer.Play3D(_engineFailedClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}

		private void EngineRestored()
		{
			AudioPlayer.Play3D(_engineFailedClip, transform, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
			Stop();
		}

		private void Stop()
		{
			AudioPlayer.Stop(_warningAudioHandle);
			_warningAudioHandle = AudioActorHandle.Empty;
		}
	}
}
