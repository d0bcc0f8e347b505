/*
 * Contract for a material tooltip that can be positioned and given a description.
 */
using Prinelix.Utilities.UGUI;
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class CraftingMaterialTooltipViewAdapterBase : ViewAdapterBase
    {
        public abstract void SetPosition(Vector2 screenPosition);

        public abstract void SetDescription(string text);
    }
}
