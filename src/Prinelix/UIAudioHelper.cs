/*
 * Plays a UI clip in 2D on the UI mixer channel, in single mode.
 */
using UnityEngine;

namespace Prinelix
{
	public class UIAudioHelper : MonoBehaviour
	{
		public void PlaySingle2D(AudioClip clip)						=>	AudioManager.GetAudioPlayer().Play2D(clip, AudioMixerChannel.UI, AudioPlayMode.Single);
	}
}
