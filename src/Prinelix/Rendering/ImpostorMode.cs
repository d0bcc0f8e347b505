namespace Prinelix.Rendering
{
	/// <summary>
	/// Independantly changes the mode setting of individual impostors.
	/// </summary>
	public enum ImpostorMode
	{
		/// <summary>
		/// All changes occur at a fixed point defined by their assigned, parented block group.
		/// </summary>
		Static,
		/// <summary>
		/// Changes occur at a floating point based off their individal position. Useful for boats that move, this allows them to stay impostors as close to them as possible. May be expensive to update for many impostors due to recurrent updating of bounds.
		/// </summary>
		Dynamic,
	}
}
