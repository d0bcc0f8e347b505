/*
 * Lets an object report its CraftingType through a method call.
 */
using Prinelix.Crafting;

namespace Prinelix
{
    public interface ICraftingTypeProvider
    {
        CraftingType GetCraftingType();
    }
}
