using System.Collections.Generic;
using Prinelix;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The scene's audio player: each sound gets a pooled AudioActor and the caller a handle to it.
/// Single sounds go back to the pool when they end; persistent ones loop until stopped.
/// </summary>
public class AudioManager : Singleton<AudioManager>, IAudioPlayer
{
	/// <summary>
	/// Output group of each channel, indexed by AudioMixerChannel.
	/// </summary>
	[SerializeField]
	private AudioMixerGroup[] _mixerGroups = new AudioMixerGroup[System.Enum.GetValues(typeof(AudioMixerChannel)).Length];

	/// <summary>
	/// Roll-off of each distance, indexed by AudioRollOffDistance. The default roll-off is flat.
	/// </summary>
	[SerializeField]
	private AudioRollOff[] _rollOffs = new AudioRollOff[System.Enum.GetValues(typeof(AudioRollOffDistance)).Length];

	// DeveloperConsoleCommands.DebugAudio reads these two fields by name.
	private Stack<AudioActor> _actorPool = new Stack<AudioActor>();
	private List<AudioActor> _activeActors = new List<AudioActor>();

	private AudioListener _listener;

	/// <summary>
	/// Ids start at 1; 0 is AudioActorHandle.Empty.
	/// </summary>
	private int _lastId;

	/// <summary>
	/// The scene's AudioManager, or the NullAudioPlayer when there is none, so callers need no check.
	/// </summary>
	public static IAudioPlayer GetAudioPlayer()
	{
		if (Instance == null)
		{
			return NullAudioPlayer.Instance;
		}
		return Instance;
	}

	public AudioActorHandle Play2D(AudioClip clip, AudioMixerChannel channel, AudioPlayMode mode = AudioPlayMode.Single)
	{
		return Play(clip, Vector3.zero, null, channel, default(AudioRollOff), AudioSpatialBlend.SpatialBlend2D, mode);
	}

	public AudioActorHandle Play3D(AudioClip clip, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single)
	{
		return Play(clip, position, null, channel, _rollOffs[(int)distance], AudioSpatialBlend.SpatialBlend3D, mode);
	}

	/// <summary>
	/// Plays one of the clips picked at random; no clips play nothing.
	/// </summary>
	public AudioActorHandle Play3D(AudioClip[] clips, Vector3 position, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single)
	{
		if (clips == null || clips.Length == 0)
		{
			return AudioActorHandle.Empty;
		}
		return Play3D(clips[Random.Range(0, clips.Length)], position, channel, distance, mode);
	}

	/// <summary>
	/// The sound follows the target while the target lives.
	/// </summary>
	public AudioActorHandle Play3D(AudioClip clip, Transform target, AudioMixerChannel channel, AudioRollOffDistance distance = AudioRollOffDistance.Far, AudioPlayMode mode = AudioPlayMode.Single)
	{
		return Play(clip, target.position, target, channel, _rollOffs[(int)distance], AudioSpatialBlend.SpatialBlend3D, mode);
	}

	/// <summary>
	/// Stops the sound and returns its actor to the pool; an empty or ended handle does nothing.
	/// </summary>
	public void Stop(AudioActorHandle handle)
	{
		AudioActor actor = FindActor(handle);
		if (actor != null)
		{
			ReleaseActor(actor);
		}
	}

	/// <summary>
	/// The source of a playing sound, or the NullAudioSource for an empty or ended handle.
	/// </summary>
	public IAudioSource GetAudioSource(AudioActorHandle handle)
	{
		AudioActor actor = FindActor(handle);
		if (actor == null)
		{
			return NullAudioSource.Instance;
		}
		return actor.Source;
	}

	private AudioActorHandle Play(AudioClip clip, Vector3 position, Transform target, AudioMixerChannel channel, AudioRollOff rollOff, AudioSpatialBlend spatialBlend, AudioPlayMode mode)
	{
		AudioActor actor = _actorPool.Count > 0 ? _actorPool.Pop() : CreateActor();
		AudioActorHandle handle = new AudioActorHandle(++_lastId);
		actor.Play(handle, clip, _mixerGroups[(int)channel], rollOff, spatialBlend, position, target, mode);
		_activeActors.Add(actor);
		return handle;
	}

	private AudioActor CreateActor()
	{
		GameObject actorObject = new GameObject("AudioActor");
		actorObject.transform.SetParent(transform, false);
		return new AudioActor(actorObject.AddComponent<AudioSource>());
	}

	private AudioActor FindActor(AudioActorHandle handle)
	{
		if (handle == AudioActorHandle.Empty)
		{
			return null;
		}
		for (int i = 0; i < _activeActors.Count; i++)
		{
			if (_activeActors[i].Handle == handle)
			{
				return _activeActors[i];
			}
		}
		return null;
	}

	private void ReleaseActor(AudioActor actor)
	{
		_activeActors.Remove(actor);
		actor.Release();
		_actorPool.Push(actor);
	}

	/// <summary>
	/// After everything has moved: sounds follow their targets and are attenuated by their distance
	/// to the listener, and single sounds that ended go back to the pool.
	/// </summary>
	private void LateUpdate()
	{
		if (_listener == null)
		{
			_listener = FindObjectOfType<AudioListener>();
		}

		for (int i = _activeActors.Count - 1; i >= 0; i--)
		{
			AudioActor actor = _activeActors[i];
			if (actor.IsFinished)
			{
				ReleaseActor(actor);
				continue;
			}
			actor.UpdatePosition(_listener);
		}
	}
}
