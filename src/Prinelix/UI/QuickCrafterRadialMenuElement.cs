using Prinelix.Crafting;
using System.Collections.Generic;

namespace Prinelix.UI
{
    /// <summary>
    /// Implementation of a radial menu element that supports using the TMPQuickCrafterRadialMenuElementViewAdapter.
    /// </summary>
    public class QuickCrafterRadialMenuElement : RadialMenuElementBase<CraftingData, TMPQuickCrafterRadialMenuElementViewAdapter>
    {
        private QuickCrafterRadialElementType _elementType;

        /// <summary>
        /// Shows the repeat icon only for the Repeat type; setting it needs the view to be
        /// assigned.
        /// </summary>
        public QuickCrafterRadialElementType ElementType
        {
            get { return _elementType; }
            set
            {
                _elementType = value;
                View.ElementTypeImage.transform.gameObject.SetActive(_elementType == QuickCrafterRadialElementType.Repeat);
            }
        }

        /// <summary>
        /// Initialize the radial menu element with the selectable values.
        /// </summary>
        /// <param name="data">A listing of selectable data values that this element can display and choose from.</param>
        public override void Initialize(IList<CraftingData> data)
        {
            base.Initialize(data);
            Format();
        }

        /// <summary>
        /// Uses the first value of the element, since Initialize resets the selection to index 0.
        /// </summary>
        protected virtual void Format()
        {
            if(this.Data != null)
            {
                View.Image.Sprite = Icons.GetSmallIcon(SelectedValue.Value.CraftingType.AttributeType, SelectedValue.Value.CraftingType.InteractiveType);
                // The icon is hidden when no sprite is found for this crafting type.
                View.Image.Enabled = View.Image.Sprite != null;
            }
        }
    }
}
