using Prinelix;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One pooled sound of the AudioManager: an AudioSource on its own GameObject, placed at a point or
/// following a target, whose Level is set from its roll-off and the listener's distance.
/// </summary>
public class AudioActor
{
	private readonly UAudioSource _source;

	private Transform _target;

	private AudioSpatialBlend _spatialBlend;

	private AudioPlayMode _mode;

	public AudioActor(AudioSource audioSource)
	{
		_source = new UAudioSource(audioSource);
	}

	public AudioActorHandle Handle { get; private set; }

	public IAudioSource Source { get { return _source; } }

	/// <summary>
	/// A single sound is done once it stops playing; a persistent one only when stopped through its
	/// handle.
	/// </summary>
	public bool IsFinished { get { return _mode == AudioPlayMode.Single && !_source.IsPlaying; } }

	/// <summary>
	/// Starts the clip from the actor's default state: full volume and level, normal pitch. A
	/// persistent sound loops.
	/// </summary>
	public void Play(AudioActorHandle handle, AudioClip clip, AudioMixerGroup group, AudioRollOff rollOff, AudioSpatialBlend spatialBlend, Vector3 position, Transform target, AudioPlayMode mode)
	{
		Handle = handle;
		_mode = mode;
		_target = target;
		_spatialBlend = spatialBlend;

		_source.transform.gameObject.SetActive(true);
		_source.transform.position = target != null ? target.position : position;
		_source.Clip = clip;
		_source.OutputAudioMixerGroup = group;
		_source.RollOff = rollOff;
		_source.SpatialBlend = spatialBlend == AudioSpatialBlend.SpatialBlend3D ? 1f : 0f;
		_source.Loop = mode == AudioPlayMode.Persistent;
		_source.Pitch = 1f;
		_source.Volume = 1f;
		_source.Level = 1f;
		_source.Play();
	}

	/// <summary>
	/// Follows the target while it lives and, for 3D sounds, attenuates by the distance to the
	/// listener (when there is one): inside MinDistance the level is 1, beyond MaxDistance 0.
	/// </summary>
	public void UpdatePosition(AudioListener listener)
	{
		if (_target != null)
		{
			_source.transform.position = _target.position;
		}

		if (_spatialBlend == AudioSpatialBlend.SpatialBlend3D && listener != null)
		{
			_source.Level = _source.RollOff.Evaluate(Vector3.Distance(_source.transform.position, listener.transform.position));
		}
	}

	/// <summary>
	/// Stops the sound and lets go of its clip and target, ready for the pool.
	/// </summary>
	public void Release()
	{
		_source.Stop();
		_source.Clip = null;
		_target = null;
		Handle = AudioActorHandle.Empty;
		_source.transform.gameObject.SetActive(false);
	}
}
