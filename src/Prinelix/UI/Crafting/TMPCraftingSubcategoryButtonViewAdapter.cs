/*
 * A button that represents one crafting subcategory. Initialize stores the subcategory, its name
 * and a sprite borrowed from SpriteDictionary under that name, and a click reports the subcategory
 * through OnClick. Unity selection and pointer callbacks are implemented explicitly and forwarded
 * to protected virtual raisers, so subclasses can override them and listeners can subscribe to
 * MouseEnter, MouseLeave and Deselected. OnDestroy hands the sprite back and drops all listeners.
 */
using System;
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace Prinelix.UI.Crafting
{
    public class TMPCraftingSubcategoryButtonViewAdapter : UButtonViewAdapter, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public UImageViewAdapter Image;
        private CraftingSubcategory _subcategory;
        private string              _name;
        /// <summary>
        /// Kept so the exact sprite borrowed in Initialize can be returned in OnDestroy.
        /// </summary>
        private Sprite _imageSpriteResource;


        public CraftingSubcategory Subcategory { get { return _subcategory; } }
        public string Name { get { return _name; } }

        public event Action<TMPCraftingSubcategoryButtonViewAdapter, PointerEventData> MouseEnter;
        protected virtual void OnMouseEnter(TMPCraftingSubcategoryButtonViewAdapter sender, PointerEventData eventData)
        {
            // Returns early when nothing is subscribed, because invoking a null delegate would
            // throw.
            if (MouseEnter == null) return;
            MouseEnter(sender, eventData);
        }

        public event Action<TMPCraftingSubcategoryButtonViewAdapter, PointerEventData> MouseLeave;
        protected virtual void OnMouseLeave(TMPCraftingSubcategoryButtonViewAdapter sender, PointerEventData eventData)
        {
            if (MouseLeave == null) return;
            MouseLeave(sender, eventData);
        }

        public event Action<TMPCraftingSubcategoryButtonViewAdapter> Deselected;
        protected virtual void OnDeselected(TMPCraftingSubcategoryButtonViewAdapter sender)
        {
            if (Deselected == null) return;
            // Passes this rather than the sender argument; on the IDeselectHandler path both are
            // the same object.
            Deselected(this);
        }

        /// <summary>
        /// Must run before the button is used: Subcategory and Name stay null until then, and
        /// PerformClick would pass null.
        /// </summary>
        public void Initialize(CraftingSubcategory subcategory)
        {
            _subcategory       = subcategory;
            _name              = _subcategory.Name;
            _imageSpriteResource = SpriteDictionary.GetSprite(_subcategory.Name);

            Image.Sprite = _imageSpriteResource;
        }

        protected override void OnDestroy()
        {
            // Returns the sprite borrowed in Initialize to SpriteDictionary.
            SpriteDictionary.ReturnSprite(_imageSpriteResource);

            // Clearing the events stops a destroyed button from keeping its subscribers reachable.
            MouseEnter     = null;
            MouseLeave     = null;
            Deselected     = null;

            base.OnDestroy();
        }

        public override void PerformClick() => OnClick(Subcategory);

        void ISelectHandler.OnSelect(BaseEventData eventData) { OnSelected(this); }
        void IDeselectHandler.OnDeselect(BaseEventData eventData) { OnDeselected(this); }
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) { OnMouseEnter(this, eventData); }
        void IPointerExitHandler.OnPointerExit(PointerEventData eventData) { OnMouseLeave(this, eventData); }
    }
}
