/*
 * Menu entry standing for a whole storage rather than an item. It wraps no pickupable, takes its
 * name from the storage, and localizes a description with the storage name as its argument.
 */
using Prinelix.Crafting;
using Prinelix.Language;

namespace Prinelix.UI
{
    public class StorageInventoryData<TData> : InventoryData
    {
        private readonly ISlotStorage<TData> _storage;

        public StorageInventoryData(ISlotStorage<TData> storage) : base(null)
        {
            _storage = storage;
        }

        public override string GetDisplayName()
        {
            return _storage.Name;
        }

        public override string GetDescription()
        {
            return Localization.GetLanguageHandler().Localize("INVENTORY_DATA_STORAGE_DESC", new string[] { _storage.Name });
        }

        /// <summary>
        /// Returns a term rather than localized text, like the backpack entry.
        /// </summary>
        public override string GetClassification()
        {
            return "INVENTORY_DATA_STORAGE_CLASSIFICATION";
        }
    }
}
