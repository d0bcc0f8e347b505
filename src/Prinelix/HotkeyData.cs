/*
 * Holds one hotkey slot's number, reference id and observable locked flag and crafting type; a new
 * slot starts locked and Empty.
 */
using Prinelix.Crafting;
using Prinelix.UI;

namespace Prinelix
{
	public class HotkeyData
	{
		public int Number;

		public string ReferenceId = string.Empty;

		public Property<bool> Locked = new Property<bool>(true);

		public Property<CraftingType> CraftingType = new Property<CraftingType>(Prinelix.Crafting.CraftingType.Empty);
	}
}
