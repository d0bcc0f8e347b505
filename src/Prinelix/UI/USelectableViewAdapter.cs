/*
 * Passes a Unity Selectable's interactable flag through and hands out the raw component.
 */
using UnityEngine.UI;

namespace Prinelix.UI
{
    public class USelectableViewAdapter : SelectableViewAdapterBase<Selectable>
    {
        public override bool Interactable
        {
            get { return Selectable.interactable; }
            set { Selectable.interactable = value; }
        }

        /// <summary>
        /// Returns the wrapped component itself, not a copy.
        /// </summary>
        public override Selectable GetUnderlyingElement()
        {
            return Selectable;
        }
    }
}
