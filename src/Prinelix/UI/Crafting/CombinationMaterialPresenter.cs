using System;
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI.Crafting
{
    /// <summary>
    /// Defines the primary UI controller of a CraftingMaterial.
    /// </summary>
    public class CombinationMaterialPresenter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] CombinationMaterialViewAdapterBase _view;

        string _name;
        int _available;
        int _required;

        MaterialInfo _materialInfo;

        public string Name => _name;
        public bool Enough => _available >= _required;

        #region Events
        /// <summary>
        /// Raised when the element has been clicked.
        /// </summary>
        public event Action<CombinationMaterialPresenter> Click;

        /// <summary>
        /// Raised when the mouse enters the element rect.
        /// </summary>
        public event Action<CombinationMaterialPresenter, PointerEventData> MouseEnter;

        /// <summary>
        /// Raised when the mouse leaves the element rect.
        /// </summary>
        public event Action<CombinationMaterialPresenter, PointerEventData> MouseLeave;
        #endregion

        /// <summary>
        /// Sets up the display without subscribing to changes; only the MaterialInfo overload keeps
        /// the count live.
        /// </summary>
        public void Initialize(AttributeType attributeType, InteractiveType interactiveType, int available, int required)
        {
            var type = new CraftingType(attributeType, interactiveType);

            SetName(type);

            _available = available;
            _required = required;

            _view.SetRequired(_required);
            _view.SetEnough(Enough);
            _view.SetIcon(type);
        }

        public void Initialize(MaterialInfo materialInfo)
        {
            _materialInfo = materialInfo;
            // Subscribed here and removed in OnDestroy, so available counts update while the entry
            // exists.
            _materialInfo.Available.ValueChanged += MaterialInfoAvailableProperty_ValueChanged;

            Initialize(_materialInfo.Type.AttributeType, _materialInfo.Type.InteractiveType, _materialInfo.Available.Value, _materialInfo.Required);
        }

        void SetName(CraftingType type) => _name = type.ToString();

        /// <summary>
        /// Called when the game object is being destroyed.
        /// </summary>
        void OnDestroy()
        {
            if (_materialInfo?.Available != null)
                _materialInfo.Available.ValueChanged -= MaterialInfoAvailableProperty_ValueChanged;

            Click = null;
            MouseEnter = null;
            MouseLeave = null;
        }

        /// <summary>
        /// Updates the materials quantity that a player has.
        /// </summary>
        /// <param name="available"></param>
        void UpdateQuantity(int available)
        {
            _available = available;
            // Only the enough indicator is refreshed; the required count does not change after
            // initialisation.
            _view.SetEnough(Enough);
        }

        void MaterialInfoAvailableProperty_ValueChanged(int value)
        {
            UpdateQuantity(value);
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            MouseEnter?.Invoke(this, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            MouseLeave?.Invoke(this, eventData);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Click?.Invoke(this);
        }
    }    
}
