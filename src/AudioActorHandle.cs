/// <summary>
/// Names one sound handed out by an IAudioPlayer. Ids are never reused, so a handle kept after its
/// sound ended can no longer reach the actor that now plays something else.
/// </summary>
public struct AudioActorHandle
{
	/// <summary>
	/// The handle of no sound (id 0); players return it when nothing was started.
	/// </summary>
	public static readonly AudioActorHandle Empty = new AudioActorHandle(0);

	private readonly int _id;

	public AudioActorHandle(int id)
	{
		_id = id;
	}

	public static bool operator ==(AudioActorHandle a, AudioActorHandle b)
	{
		return a._id == b._id;
	}

	public static bool operator !=(AudioActorHandle a, AudioActorHandle b)
	{
		return a._id != b._id;
	}

	public override bool Equals(object obj)
	{
		return obj is AudioActorHandle && ((AudioActorHandle)obj)._id == _id;
	}

	public override int GetHashCode()
	{
		return _id;
	}
}
