/*
 * Turns a water still's callbacks into 3D sounds at its position: a persistent collecting sound
 * kept through a handle until it is stopped or the object is destroyed, and single far-reaching
 * sounds for refill, collection and drinking.
 */
using UnityEngine;

namespace Prinelix
{
	public class WaterStillAudio : MonoBehaviour
	{
		[SerializeField] private AudioClip _collectingAudioClip;
		[SerializeField] private AudioClip[] _refilledClip;
		[SerializeField] private AudioClip[] _collectedClip;
		[SerializeField] private AudioClip _drinkAudioClip;

		private IAudioPlayer _audioPlayer;
		/// <summary>
		/// Handle of the persistent collecting sound, reset to Empty once stopped so that the field
		/// holds no old handle.
		/// </summary>
		private AudioActorHandle _collectingAudioHandle;

		void Awake() => _audioPlayer = AudioManager.GetAudioPlayer();

		/// <summary>
		/// Stops through the handle, which is already Empty if collecting had stopped earlier.
		/// </summary>
		void OnDestroy()
		{
			_audioPlayer.Stop(_collectingAudioHandle);
		}

		public void Still_StartedCollecting()
		{
			_collectingAudioHandle = _audioPlayer.Play3D(_collectingAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);
		}

		public void Still_StoppedCollecting()
		{
			_audioPlayer.Stop(_collectingAudioHandle);
			_collectingAudioHandle = AudioActorHandle.Empty;
		}

		public void Still_Refilled()
		{
			_audioPlayer.Play3D(_refilledClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}

		public void Still_Collected()
		{
			_audioPlayer.Play3D(_collectedClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}

		public void Still_Drank()
		{
			_audioPlayer.Play3D(_drinkAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}
	}
}
