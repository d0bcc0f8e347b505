/*
 * Menu entry for holding nothing: it wraps no item and returns fixed localization terms for its
 * name and description. Its classification falls back to InventoryData's empty result.
 */
namespace Prinelix.UI
{
    public class EmptyHandInventoryData : InventoryData
    {
        public EmptyHandInventoryData() : base(null) { }

        public override string GetDisplayName()
        {
            return "INVENTORY_DATA_EMPTY_HANDS_DISPLAY_NAME";
        }

        public override string GetDescription()
        {
            return "INVENTORY_DATA_EMPTY_HANDS_DESC";
        }
    }
}
