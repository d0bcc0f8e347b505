/*
 * Inspector-facing adapter for a storage radial menu. It holds serialized references to element
 * prefabs, containers, the selector image, detail labels, canvas groups and a blur mask texture,
 * and exposes each one through the matching override of its base class. The label, image,
 * transform and canvas-group fields are returned as interface types, while the element prefabs and
 * the mask texture keep their concrete types. Nothing here checks for unassigned fields, so an
 * empty slot is returned as it stands.
 */
using UnityEngine;
using Rewired;

namespace Prinelix.UI
{
	public class UStorageRadialMenuViewAdapter : InventoryRadialMenuViewAdapterBase
	{
		[SerializeField]
		InventoryRadialMenuElement _elementPrefab;

		[SerializeField]
		TransformViewAdapter _elementPlaceholderPrefab;

		[SerializeField]
		InventoryRadialMenuElement _emptyHandElementPrefab;

		[SerializeField]
		InventoryRadialMenuElement _storageElementPrefab;

		[SerializeField]
		TransformViewAdapter _elementContainer;

		[SerializeField]
		TransformViewAdapter _pooledElementContainer;

		[SerializeField]
		UImageViewAdapter _selector;

		[SerializeField]
		TMPLabelViewAdapter _titleLabel;

		[SerializeField]
		TMPLabelViewAdapter _descriptionLabel;

		[SerializeField]
		TMPLabelViewAdapter _classificationLabel;

		[SerializeField]
		TMPLabelViewAdapter _healthLabel;

        [SerializeField]
		UCanvasGroupViewAdapter _canvasGroup;

        [SerializeField]
		UCanvasGroupViewAdapter _detailsCanvasGroup;

		[SerializeField]
		Texture2D _blurMaskTexture;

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
