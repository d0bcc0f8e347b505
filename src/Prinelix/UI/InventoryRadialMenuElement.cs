/*
 * Radial menu element for one inventory slot. It holds the stacked items as a list and shows the
 * selected one, and Format refreshes the view after Initialize and after each successful step left
 * or right.
 */
using Prinelix.Crafting;
using Prinelix.Language;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;
using System.Collections.Generic;
using Rewired;

namespace Prinelix.UI
{
    public class InventoryRadialMenuElement : RadialMenuElementBase<InventoryData, UInventoryRadialMenuElementViewAdapter>
    {
        public override void Initialize(IList<InventoryData> data)
        {
            base.Initialize(data);

            Format();
        }

        protected virtual void Format()
        {
            // The count badge shows only for stacks of two or more. For example, the third of five
            // items reads 3/5.
            View.QuantityGroup.SetActive(Data?.Count > 1);
            if (Data != null)
            {
                View.QuantityLabel.Text = $"{SelectedIndex + 1}/{Data.Count}";

                // The icon comes from the selected item's crafting types. The depleted image
                // copies that sprite while the main image's fill shows health, and the main image
                // is disabled when no icon is found.
                View.Image.Sprite = Icons.GetMediumIcon(SelectedValue.Value.CraftingType.AttributeType, SelectedValue.Value.CraftingType.InteractiveType);
                View.Image.Fill = SelectedValue.GetHealthValue();
                View.DepletedImage.Sprite = View.Image.Sprite;
                View.Image.Enabled = View.Image.Sprite != null;
            }
        }

        public override bool NavigateLeft()
        {
            bool result = base.NavigateLeft();
            if (result)
            {
                Format();
            }
            return result;
        }

        public override bool NavigateRight()
        {
            bool result = base.NavigateRight();
            if (result)
            {
                Format();
            }
            return result;
        }
    }
}
