/*
 * Concrete inventory menu view that exposes inspector-assigned references through the abstract
 * properties of InventoryRadialMenuViewAdapterBase. The prefabs, containers, selector, labels,
 * canvas groups and blur mask are all plain serialized fields, so any field left unassigned
 * reaches the presenter as null.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class UInventoryRadialMenuViewAdapter : InventoryRadialMenuViewAdapterBase
    {
        [SerializeField]
        private InventoryRadialMenuElement _elementPrefab = null;
        [SerializeField]
        private TransformViewAdapter _elementPlaceholderPrefab = null;
        /// <summary>
        /// The empty-hand and storage prefabs are each instantiated at most once by
        /// InventoryRadialMenuPresenter.Layout and then reused.
        /// </summary>
        [SerializeField]
        private InventoryRadialMenuElement _emptyHandElementPrefab = null;
        [SerializeField]
        private InventoryRadialMenuElement _storageElementPrefab = null;

        [SerializeField]
        private TransformViewAdapter _elementContainer = null;
        [SerializeField]
        private TransformViewAdapter _pooledElementContainer = null;
        [SerializeField]
        private UImageViewAdapter _selector = null;

        [SerializeField]
        private TMPLabelViewAdapter _titleLabel = null;
        [SerializeField]
        private TMPLabelViewAdapter _descriptionLabel = null;
        /// <summary>
        /// The classification and health labels are filled in
        /// InventoryRadialMenuPresenter.Element_Enter and emptied in its Clear.
        /// </summary>
        [SerializeField]
        private TMPLabelViewAdapter _classificationLabel = null;
        [SerializeField]
        private TMPLabelViewAdapter _healthLabel = null;

        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup = null;
        [SerializeField]
        private UCanvasGroupViewAdapter _detailsCanvasGroup = null;
        /// <summary>
        /// Passed to the menu effects controller as the mask texture each time the menu is shown.
        /// </summary>
        [SerializeField]
        private Texture2D _blurMaskTexture = null;

        /// <summary>
        /// Each property returns its field as is, with no validation or defaults.
        /// </summary>
        public override InventoryRadialMenuElement ElementPrefab => _elementPrefab;
        public override ITransformViewAdapter ElementPlaceholderPrefab => _elementPlaceholderPrefab;
        public override InventoryRadialMenuElement EmptyHandElementPrefab => _emptyHandElementPrefab;
        public override InventoryRadialMenuElement StorageElementPrefab => _storageElementPrefab;
        public override ITransformViewAdapter ElementContainer => _elementContainer;
        public override ITransformViewAdapter PooledElementContainer => _pooledElementContainer;
        public override IImageViewAdapter SelectorImage => _selector;

        public override ILabelViewAdapter TitleLabel => _titleLabel;
        public override ILabelViewAdapter DescriptionLabel => _descriptionLabel;
        public override ILabelViewAdapter ClassificationLabel => _classificationLabel;
        public override ILabelViewAdapter HealthLabel => _healthLabel;

        public override ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;
        public override ICanvasGroupViewAdapter DetailsCanvasGroup => _detailsCanvasGroup;
        public override Texture2D BlurMaskTexture => _blurMaskTexture;
    }
}
