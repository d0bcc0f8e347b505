/*
 * Radial menu element whose empty Format leaves its view untouched after Initialize and after
 * navigation.
 */
namespace Prinelix.UI
{
    public class CustomRadialMenuElement : InventoryRadialMenuElement
    {
        protected override void Format()
        {
            return;
        }
    }

}
