/*
 * Contract for starting and stopping sounds: Play2D and three Play3D overloads take a single clip
 * at a position, a clip array at a position, or a clip with a Transform target. Each returns an
 * AudioActorHandle, which Stop and GetAudioSource take back. Every play call defaults to Single
 * mode, and Play3D also defaults to Far roll-off.
 */
using UnityEngine;

public interface IAudioPlayer
{
    AudioActorHandle Play2D(AudioClip clip, AudioMixerChannel channel, AudioPlayMode mode = AudioPlayMode.Single);
    AudioActorHandle Play3D(AudioClip clip, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single);
    AudioActorHandle Play3D(AudioClip[] clips, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single);
    AudioActorHandle Play3D(AudioClip clip, Transform target, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single);
    void Stop(AudioActorHandle handle);
    Prinelix.IAudioSource GetAudioSource(AudioActorHandle handle);
}
