/*
 * Plays clips through the one AudioSource on this object, always stopping what it was playing
 * first; given an array, it plays one clip picked at random.
 */
using UnityEngine;

namespace Prinelix
{
	[RequireComponent(typeof(AudioSource))]
	public class AudioSourceHelper : MonoBehaviour
	{
		protected AudioSource Audio
		{
			get
			{
				// Fetched on first use and then cached, and RequireComponent keeps an AudioSource
				// on the object.
				if (_audio == null)
				{
					_audio = GetComponent<AudioSource>();
				}
				return _audio;
			}
		}

		private AudioSource _audio;

		public void PlaySound(AudioClip clip)
		{
			if (clip == null)
			{
				return;
			}

			StopAudio();
			PlayClip(clip);
		}

		public void PlaySoundRange(AudioClip[] clips)
		{
			if (clips == null || clips.Length == 0)
			{
				return;
			}

			StopAudio();
			PlayClip(clips[Random.Range(0, clips.Length)]);
		}

		private void PlayClip(AudioClip clip)
		{
			Audio.clip = clip;
			Audio.Play();
		}

		public void StopAudio()
		{
			Audio.Stop();
		}
	}
}
