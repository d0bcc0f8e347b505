using Prinelix.Crafting;
using System.Linq;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A simple implementation showing how to provide a crafting type from a provider
    /// </summary>
    public class SimpleCraftingTypeProvider : ICraftingTypeProvider
    {
        [SerializeField]
        private CraftingType _craftingType;

        public CraftingType GetCraftingType()
        {
            return _craftingType;
        }
    }
}
