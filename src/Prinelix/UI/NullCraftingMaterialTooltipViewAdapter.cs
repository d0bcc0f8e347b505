/*
 * Do-nothing tooltip view, shared as one instance. Its position and description calls are ignored,
 * so callers can use it where no real tooltip exists.
 */
using Prinelix.Utilities.UGUI;
using UnityEngine;

namespace Prinelix.UI
{
    public class NullCraftingMaterialTooltipViewAdapter : CraftingMaterialTooltipViewAdapterBase
    {
        private static NullCraftingMaterialTooltipViewAdapter _Instance = new NullCraftingMaterialTooltipViewAdapter();
        public static NullCraftingMaterialTooltipViewAdapter Instance
        {
            get { return _Instance; }
        }

        public override void SetPosition(Vector2 screenPosition) { }

        public override void SetDescription(string text) { }
    }
}
