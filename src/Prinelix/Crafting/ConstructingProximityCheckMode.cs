/*
 * Proximity check choice for constructing. Default is value 0, so unset fields hold it.
 */
namespace Prinelix.Crafting
{
	public enum ConstructingProximityCheckMode
	{
		Default,
		None,
	}
}
