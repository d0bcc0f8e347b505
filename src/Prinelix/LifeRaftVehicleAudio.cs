/*
 * Plays a randomly chosen paddle clip in 3D at this transform each time the vehicle movement
 * reports use, after the base audio handling.
 */
using UnityEngine;

namespace Prinelix
{
	public class LifeRaftVehicleAudio : VehicleAudio<VehicleMovementBase>
	{
		[SerializeField]
		private AudioClip[] _paddleAudioClips;

		protected override void VehicleMovement_Using()
		{
			base.VehicleMovement_Using();

			AudioPlayer.Play3D(_paddleAudioClips[Random.Range(0, _paddleAudioClips.Length)], this.transform, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}
	}
}
