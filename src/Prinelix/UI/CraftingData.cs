/*
 * Wraps a CraftingCombination as radial-menu data, giving its Term as the display name and its
 * Description as the description.
 */
using Prinelix.Crafting;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    public class CraftingData : Data<CraftingCombination>
    {
        public CraftingData() { }

        public override string GetDisplayName()
        {
            return Value.Term;
        }

        public override string GetDescription()
        {
            return Value.Description;
        }
    }
}
