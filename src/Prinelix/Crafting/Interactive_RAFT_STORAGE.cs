namespace Prinelix.Crafting
{
	/// <summary>
	/// The storage built into a life raft; the raft saves and loads it with its own data.
	/// </summary>
	public class Interactive_RAFT_STORAGE : Interactive_STORAGE
	{
	}
}
