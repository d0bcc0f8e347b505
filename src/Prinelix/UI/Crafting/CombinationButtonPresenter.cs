/*
 * Presents one crafting combination as a button showing its name, icon, lock state, level
 * requirement and a row of material entries. Initialize fills the view, sets whether the canvas
 * group is interactable, hooks the view's button and builds one CombinationMaterialPresenter per
 * material. Clicks on those material entries count as clicks on this button, and hovering them
 * shows or hides the material tooltip. A click reaches listeners only if the combination is
 * enabled, affordable, interactable, unlocked and not limited. Right clicks, hovers and selection
 * are forwarded as events without that gate.
 */
using System;
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.EventSystems;
using Prinelix.Utilities;

namespace Prinelix.UI.Crafting
{
    /// <summary>
    /// Defines the UI controller for a CraftingCombination.
    /// </summary>
    public class CombinationButtonPresenter : MonoBehaviour, ISelectHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] CombinationButtonViewAdapterBase _view;

        CraftingCombination _combination;
        CraftingMaterialTooltipPresenter _tooltipPresenter;

        bool _enabled;
        bool _valid;

        #region Properties
        /// <summary>
        /// Gets the crafting combination.
        /// </summary>
        public CraftingCombination Combination => _combination;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the button has been clicked.
        /// </summary>
        public event Action<CombinationButtonPresenter> Click;

        /// <summary>
        /// Raised when the button has been secondary clicked.
        /// </summary>
        public event Action<CombinationButtonPresenter> SecondaryClick;

        /// <summary>
        /// Raised when the mouse enters the button rect.
        /// </summary>
        public event Action<CombinationButtonPresenter, PointerEventData> MouseEnter;

        /// <summary>
        /// Raised when the mouse leaves the button rect.
        /// </summary>
        public event Action<CombinationButtonPresenter, PointerEventData> MouseLeave;

        /// <summary>
        /// Raised when the button has been selected.
        /// </summary>
        public event Action<CombinationButtonPresenter> Selected;
        #endregion

        /// <summary>
        /// Must run before SetCraftsmanshipLevel, because it sets Interactable from the lock and
        /// limit flags and would undo a level block.
        /// </summary>
        public void Initialize(CraftingCombination combination, CraftingMaterialTooltipPresenter tooltipPresenter, bool enabled)
        {
            _tooltipPresenter = tooltipPresenter;

            _combination = combination;
            _enabled = enabled;

            _view.NameLabel.Text = _combination.Term;
            _view.Icon.Sprite = _combination.Sprite;
            _view.Icon.Enabled = !_combination.IsLocked;

            _view.LockedIcon.Enabled = _combination.IsLocked;

            // Disallow interaction if locked.
            _view.CanvasGroup.Interactable = !_combination.IsLocked && !_combination.IsLimited;

            _view.Button.Click += Button_Click;
            CreateMaterials();
        }

        public void SetCraftsmanshipLevel(int level)
        {
            // For example, required 3 at level 2 shows "3" and blocks interaction. At level 3 or
            // above the group is hidden, but Interactable is left as Initialize set it.
            if (_combination.CraftsmanshipLevelRequired > level)
            {
                _view.CraftsmanshipLevelLabel.Text = _combination.CraftsmanshipLevelRequired.ToString();
                _view.CraftsmanshipLevelGroup.SetActive(true);
                _view.CanvasGroup.Interactable = false;
            }
            else
            {
                _view.CraftsmanshipLevelGroup.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // Hides any tooltip opened by this button's materials, and clears the events so
            // listeners are released.
            _tooltipPresenter.Hide();

            Click = null;
            SecondaryClick = null;
            Selected = null;
            MouseEnter = null;
            MouseLeave = null;
        }

        /// <summary>
        /// Creates a ui entry for each material of the combination.
        /// </summary>
        void CreateMaterials()
        {
            // Old entries are removed first, so repeated calls don't stack materials.
            _view.MaterialsContainer.transform.DestroyAllChildren();
            var info = _combination.GetInfo();

            foreach (MaterialInfo material in info.Materials)
            {
                var uiMaterial = Instantiate(_view.MaterialPrefab);
                uiMaterial.transform.SetParent(_view.MaterialsContainer.transform, false);
                // Each new entry is moved to the front, so materials A, B, C appear as C, B, A.
                uiMaterial.transform.SetAsFirstSibling();

                uiMaterial.Initialize(material);
                uiMaterial.Click += CombinationButtonMaterial_Click;
                uiMaterial.MouseEnter += CombinationButtonMaterial_MouseEnter;
                uiMaterial.MouseLeave += CombinationButtonMaterial_MouseLeave;
            }

            // Every material must have Available of at least Required, and an empty list counts as
            // valid. The flag is set only here, while each entry updates its own display when
            // Available changes.
            _valid = info.Materials.All_NonAlloc(m => m.Available.Value >= m.Required);
        }

        public void OnSelect(BaseEventData eventData)
        {
            Selected?.Invoke(this);
        }

        /// <summary>
        /// Raised when the button has been clicked.
        /// </summary>
        /// <param name="sender"></param>
        public void Button_Click(object sender)
        {
            // Any single condition blocks the click: _enabled comes from Initialize, _valid from
            // the materials, Interactable from lock, limit or level, and the lock and limit flags
            // are checked directly as well.
            if (!_enabled || !_valid || !_view.CanvasGroup.Interactable || _combination.IsLocked || _combination.IsLimited)
                return;

            Click?.Invoke(this);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // Only the right button is handled here; other buttons are ignored.
            if (eventData.button == PointerEventData.InputButton.Right)
                SecondaryClick?.Invoke(this);
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            MouseEnter?.Invoke(this, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            MouseLeave?.Invoke(this, eventData);
        }

        void CombinationButtonMaterial_Click(CombinationMaterialPresenter sender)
        {
            // A click on a material entry passes through the same gate as the button itself.
            Button_Click(sender);
        }

        void CombinationButtonMaterial_MouseEnter(CombinationMaterialPresenter sender, PointerEventData eventData)
        {
            _tooltipPresenter.Show(sender.Name, CraftingTooltipType.Material, eventData);
        }

        void CombinationButtonMaterial_MouseLeave(CombinationMaterialPresenter sender, PointerEventData eventData)
        {
            _tooltipPresenter.Hide(CraftingTooltipType.Material);
        }
    }
}
