/*
 * Menu entry for the backpack itself: it wraps no item and returns fixed localization terms for
 * its name, description and classification instead of reading an item.
 */
namespace Prinelix.UI
{
    public class BackpackInventoryData : InventoryData
    {
        public BackpackInventoryData() : base(null) { }

        public override string GetDisplayName()
        {
            return "INVENTORY_DATA_BACKPACK_DISPLAY_NAME";
        }

        public override string GetDescription()
        {
            return "INVENTORY_DATA_BACKPACK_DESC";
        }

        public override string GetClassification()
        {
            return "INVENTORY_DATA_BACKPACK_CLASSIFICATION";
        }
    }
}
