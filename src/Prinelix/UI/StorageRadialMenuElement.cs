using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// Radial menu element representing returning to inventory.
    /// </summary>
    public class StorageRadialMenuElement : CustomRadialMenuElement
    {
        /// <summary>
        /// Left empty, so the base class formatting is not applied to this element.
        /// </summary>
        protected override void Format()
        {
        }
    }
}
