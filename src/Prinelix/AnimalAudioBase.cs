/*
 * Gives a land animal its sounds. From Start it subscribes to the animal's Attacked and Killed
 * events and starts a persistent very-near ambient loop that follows the object, and OnDestroy
 * undoes both. Attack, kill and damage each fire a one-shot sound at the current position from the
 * matching clip array, and a kill also stops the ambient loop.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace Prinelix {
	public class AnimalAudioBase<TAnimal> : MonoBehaviour where TAnimal : LandAnimal {

		[PREFAB_PROCESSOR_GetComponent]
		[InfoBox("Animal audio events are wired up in code. Do not wire up in inspector!", InfoMessageType.Warning)]
		[SerializeField] private TAnimal _animal;

		[SerializeField] private AudioClip _ambentAudioCliip;
		[SerializeField] private AudioClip[] _attackedAudioClips;
		[SerializeField] private AudioClip[] _killedAudioClips;
		[SerializeField] private AudioClip[] _damagedAudioClips;

		private AudioActorHandle _ambientHandle;

		protected TAnimal Animal { get { return _animal; } }

		protected virtual void Start () {
			if (_animal != null) {
				_animal.Attacked += Animal_Attacked;
				_animal.Killed += Animal_Killed;
				_ambientHandle = AudioManager.GetAudioPlayer().Play3D(_ambentAudioCliip, transform, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);
			}
		}

		protected virtual void OnDestroy () {
			if (_animal != null) {
				_animal.Attacked -= Animal_Attacked;
				_animal.Killed -= Animal_Killed;
			}
			Stop();
		}

		private void Animal_Attacked () {
			PlaySingle3D(_attackedAudioClips);
		}

		private void Animal_Killed () {
			PlaySingle3D(_killedAudioClips);
			Stop();
		}

		/// <summary>
		/// Public and not subscribed in Start, so damage sounds play only when other code calls
		/// this method.
		/// </summary>
		public void Animal_Damaged () {
			PlaySingle3D(_damagedAudioClips);
		}

		private void PlaySingle3D (AudioClip[] clips) {
			AudioManager.GetAudioPlayer().Play3D(clips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
		}

		private void Stop () {
			AudioManager.GetAudioPlayer().Stop(_ambientHandle);
			_ambientHandle = AudioActorHandle.Empty;
		}
	}
}
