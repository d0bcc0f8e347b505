/*
 * Holds one material line of a combination. Type and required count are fixed, and Available is a
 * Property that presenters update after construction.
 */
using Prinelix.Crafting;

namespace Prinelix.UI
{
    public class MaterialInfo
    {
        public readonly CraftingType Type;
        public readonly int Required;
        public readonly Property<int> Available;

        public MaterialInfo(CraftingType type, int required, int available)
        {
            this.Type = type;
            this.Required = required;
            this.Available = new Property<int>(available);
        }
    }
}
