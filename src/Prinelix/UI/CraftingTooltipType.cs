/*
 * Two crafting tooltip kinds, Info and Material. Info is value 0 and the default.
 */
namespace Prinelix.UI
{
	public enum CraftingTooltipType
	{
		Info,
		Material,
	}
}
