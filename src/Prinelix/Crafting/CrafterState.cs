namespace Prinelix.Crafting
{
	/// <summary>
	/// The member comments describe which list of options a crafting station is showing.
	/// </summary>
	public enum CrafterState
	{
		/// <summary>
		/// Crafter stration is in viewing the options to create a new item.
		/// </summary>
		CRAFTING, 
		/// <summary>
		/// Crafter station is in viewing the options to create a new building kit.
		/// </summary>
		BUILDING,
		/// <summary>
		/// Crafter station is in viewing the options to create a new seed.
		/// </summary>
		FARMING,
		/// <summary>
		/// Crafter station is not showing any options, e.g. while no crafting tool is held.
		/// </summary>
		NORMAL,
	}
}
