/*
 * An IAudioPlayer that does nothing: every play call returns AudioActorHandle.Empty, Stop ignores
 * its handle, and GetAudioSource hands back the shared NullAudioSource instance.
 */
using UnityEngine;
using Prinelix;

public class NullAudioPlayer : IAudioPlayer {

	/// <summary>
	/// One shared instance; the class holds no per-instance state, so the same object can be given
	/// wherever a player is required but nothing should sound.
	/// </summary>
	public static NullAudioPlayer Instance { get; } = new NullAudioPlayer();

	public AudioActorHandle Play2D (AudioClip clip, AudioMixerChannel channel, AudioPlayMode mode = AudioPlayMode.Single) {
		return AudioActorHandle.Empty;
	}

	public AudioActorHandle Play3D (AudioClip clip, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single) {
		return AudioActorHandle.Empty;
	}

	public AudioActorHandle Play3D (AudioClip[] clips, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single) {
		return AudioActorHandle.Empty;
	}

	public AudioActorHandle Play3D (AudioClip clip, Transform target, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single) {
		return AudioActorHandle.Empty;
	}

	public void Stop (AudioActorHandle handle) {
		
	}

	public IAudioSource GetAudioSource (AudioActorHandle handle) {
		return NullAudioSource.Instance;
	}
}
