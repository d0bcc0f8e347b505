/*
 * A single entry in the map list, holding its Map and exposing labels, a preview image, edit and
 * delete buttons, and popular and featured flags. Unity drag callbacks and the two button clicks
 * become MapListElementHandler events that pass this element as sender. A list can therefore
 * handle reordering, editing and deletion through one set of handlers. Button clicks carry no
 * pointer data, so their eventData is null.
 */
using Prinelix.Terrain;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Prinelix.UI.MapEditor
{
    public class UMapListElement : ViewAdapterBase, IMapListElement, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Map Map { get; set; }

        [SerializeField]
        private TMPLabelViewAdapter _nameLabel;
        [SerializeField]
        private TMPLabelViewAdapter _descriptionLabel;
        [SerializeField]
        private TMPLabelViewAdapter _authorLabel;
        [SerializeField]
        private TMPLabelViewAdapter _versionLabel;
        [SerializeField]
        private UTextureViewAdapter _previewImage;

        [SerializeField]
        private TMPLabelButtonViewAdapter _editButton;
        [SerializeField]
        private TMPLabelButtonViewAdapter _deleteButton;

        [SerializeField]
        bool _popular;
        [SerializeField]
        bool _featured;

        /// <summary>
        /// The explicit implementation returns the component's own GameObject to callers that hold
        /// only the interface.
        /// </summary>
        GameObject IMapListElement.gameObject { get { return base.gameObject; } }

        public ILabelViewAdapter NameLabel { get { return _nameLabel; } }

        public ILabelViewAdapter DescriptionLabel { get { return _descriptionLabel; } }

        public ILabelViewAdapter AuthorLabel { get { return _authorLabel; } }

        public ILabelViewAdapter VersionLabel { get { return _versionLabel; } }

        public ITextureViewAdapter PreviewImage { get { return _previewImage; } }

        public ILabelButtonViewAdapter EditButton { get { return _editButton; } }

        public ILabelButtonViewAdapter DeleteButton { get { return _deleteButton; } }

        /// <summary>
        /// Backed by serialized fields, so values set in the inspector are the starting state and
        /// the setters change them at runtime.
        /// </summary>
        public bool Popular { get { return _popular; } set { _popular = value; } }

        public bool Featured { get { return _featured; } set { _featured = value; } }

        public event MapListElementHandler EditClick;

        protected virtual void OnEditClick(UMapListElement sender, PointerEventData eventData)
        {
            EditClick?.Invoke(sender, eventData);
        }

        public event MapListElementHandler DeleteClick;

        protected virtual void OnDeleteClick(UMapListElement sender, PointerEventData eventData)
        {
            DeleteClick?.Invoke(sender, eventData);
        }

        public event MapListElementHandler BeginDrag;

        protected virtual void OnBeginDrag(UMapListElement sender, PointerEventData eventData)
        {
            BeginDrag?.Invoke(this, eventData);
        }

        /// <summary>
        /// Explicit interface methods receive the EventSystem callbacks and forward them to the
        /// virtual raisers, so subclasses can override those without taking over the drag
        /// interfaces.
        /// </summary>
        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            OnBeginDrag(this, eventData);
        }

        public event MapListElementHandler Drag;

        protected virtual void OnDrag(UMapListElement sender, PointerEventData eventData)
        {
            Drag?.Invoke(this, eventData);
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            OnDrag(this, eventData);
        }

        public event MapListElementHandler EndDrag;

        protected virtual void OnEndDrag(UMapListElement sender, PointerEventData eventData)
        {
            EndDrag?.Invoke(this, eventData);
        }

        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            OnEndDrag(this, eventData);
        }

        /// <summary>
        /// Button handlers are attached once, when the component awakes.
        /// </summary>
        private void Awake()
        {
            _editButton.Click += EditButton_Click;
            _deleteButton.Click += DeleteButton_Click;
        }

        private void EditButton_Click(object sender)
        {
            OnEditClick(this, null);
        }

        private void DeleteButton_Click(object sender)
        {
            OnDeleteClick(this, null);
        }

        /// <summary>
        /// Clearing the events drops every outside subscriber so none is called, or kept
        /// referenced, after the element is destroyed.
        /// </summary>
        protected void OnDestroy()
        {
            EditClick = null;
            DeleteClick = null;
            BeginDrag = null;
            Drag = null;
            EndDrag = null;
        }
    }
}
