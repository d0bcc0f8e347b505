namespace Prinelix.Crafting
{
	/// <summary>
	/// A paddle. Used on a life raft it lets the player paddle the raft rather than only ride it.
	/// </summary>
	public class Interactive_PADDLE : InteractiveObject
	{
	}
}
