/*
 * A clickable slot for one Map with a preview image and a button. It turns pointer click, enter,
 * exit and drop callbacks from the EventSystem into MapSlotHandler events carrying the slot and
 * the pointer data. Subscribers are cleared when the slot is destroyed.
 */
using Prinelix.Terrain;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI.MapEditor
{
    public class UWorldMapSlot : ViewAdapterBase, IWorldMapSlot, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IDropHandler
    {
        [SerializeField]
        private UTextureViewAdapter _previewImage;
        [SerializeField]
        private UButtonViewAdapter _button;

        GameObject IWorldMapSlot.gameObject { get { return base.gameObject; } }

        public Map Map { get; set; }

        public ITextureViewAdapter PreviewImage { get { return _previewImage; } }

        public IButtonViewAdapter Button { get { return _button; } }

        public event MapSlotHandler Click;

        protected virtual void OnClick(IWorldMapSlot sender, PointerEventData eventData)
        {
            Click?.Invoke(sender, eventData);
        }

        /// <summary>
        /// Each interface callback passes this slot as sender, so handlers can tell slots apart
        /// without a closure per slot.
        /// </summary>
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            OnClick(this, eventData);
        }

        public event MapSlotHandler Enter;

        protected virtual void OnEnter(IWorldMapSlot sender, PointerEventData eventData)
        {
            Enter?.Invoke(sender, eventData);
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            OnEnter(this, eventData);
        }

        public event MapSlotHandler Leave;

        protected virtual void OnLeave(IWorldMapSlot sender, PointerEventData eventData)
        {
            Leave?.Invoke(sender, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            OnLeave(this, eventData);
        }

        public event MapSlotHandler Drop;

        protected virtual void OnDrop(IWorldMapSlot sender, PointerEventData eventData)
        {
            Drop?.Invoke(this, eventData);
        }

        void IDropHandler.OnDrop(PointerEventData eventData)
        {
            OnDrop(this, eventData);
        }

        protected void OnDestroy()
        {
            // Removing subscribers here keeps them from being called on, or holding on to, a
            // destroyed slot.
            Click = null;
            Enter = null;
            Leave = null;
            Drop = null;
        }
    }
}
