/*
 * Positions, fills, shows and hides a crafting tooltip view. When no view is assigned, the null
 * view adapter is used, so callers never need null checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI
{
    public class CraftingMaterialTooltipPresenter : ControllerBase
    {
        [SerializeField]
        private CraftingMaterialTooltipViewAdapterBase _view;

        private void Start()
        {
            if(this._view == null)
            {
                Debug.LogError("CraftingMaterialTooltipPresenter:: No view component assigned!");
                this._view = NullCraftingMaterialTooltipViewAdapter.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            this._view = view as CraftingMaterialTooltipViewAdapterBase;
            if(this._view == null)
            {
                Debug.LogError("CraftingMaterialTooltipPresenter:: No view component assigned!");
                this._view = NullCraftingMaterialTooltipViewAdapter.Instance;
            }
        }

        public void Show(string message, CraftingTooltipType tooltipType, PointerEventData eventData)
        {
            // Pointer callers get the tooltip at the screen position of the pointer's current
            // raycast.
            Vector2 screenPosition = eventData.pointerCurrentRaycast.screenPosition;

            this.Show(message, tooltipType, screenPosition);
        }

        public void Show(string message, CraftingTooltipType tooltipType, Vector3 screenPosition)
        {
            // Position is set before the text and before the view is shown.
            this._view.SetPosition(screenPosition);
            this._view.SetDescription(message);
            this._view.Show();
        }

        /// <summary>
        /// Hides the view whatever tooltip type is passed, just like the parameterless overload.
        /// </summary>
        public void Hide(CraftingTooltipType tooltipType)
        {
            this._view.Hide();
        }

        public void Hide()
        {
            this._view.Hide();
        }
    }
}
