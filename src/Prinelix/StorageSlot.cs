/*
 * One stack in a SlotStorage: its items plus the CraftingType that GetSlot stamps and Pop resets.
 */
using System.Collections.Generic;
using Prinelix.Crafting;

namespace Prinelix
{
    public class StorageSlot<TStoredType>
    {
        public CraftingType CraftingType { get; set; }
        private List<TStoredType> _objects = new List<TStoredType>();
        public IList<TStoredType> Objects => _objects;
    }
}
