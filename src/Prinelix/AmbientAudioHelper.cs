/*
 * Plays its clip as a persistent 3D sound that follows this object's transform from Start, and
 * stops it through the shared audio player on Stop or when destroyed.
 */
using UnityEngine;

namespace Prinelix {
	public class AmbientAudioHelper : MonoBehaviour {

		[SerializeField] private AudioClip _audioClip;
		private AudioActorHandle _handle;

		[SerializeField] private AudioRollOffDistance _distance = AudioRollOffDistance.Near;

		void Start () {
			_handle = AudioManager.GetAudioPlayer().Play3D(_audioClip, transform, AudioMixerChannel.FX, _distance, AudioPlayMode.Persistent);
		}

		private void OnDestroy () {
			Stop();
		}

		public void Stop () {
			AudioManager.GetAudioPlayer().Stop(_handle);
			_handle = AudioActorHandle.Empty;
		}
	}
}
