/*
 * Abstract view adapter for the inventory radial menu. It declares the views the presenter needs,
 * adding empty-hand and storage element prefabs plus classification and health labels. Show and
 * Hide are guarded by the active state of the menu GameObject.
 */
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class InventoryRadialMenuViewAdapterBase : RadialMenuViewAdapterBase<InventoryData, InventoryRadialMenuElement>
    {
        [SerializeField]
        private GameObject _menuGameObject = null;

        public override abstract ICanvasGroupViewAdapter CanvasGroup { get; }
        public override abstract ICanvasGroupViewAdapter DetailsCanvasGroup { get; }
        public override abstract ITransformViewAdapter ElementContainer { get; }
        public override abstract InventoryRadialMenuElement ElementPrefab { get; }
        public override abstract ITransformViewAdapter ElementPlaceholderPrefab { get; }
        public abstract InventoryRadialMenuElement EmptyHandElementPrefab { get; }
        public abstract InventoryRadialMenuElement StorageElementPrefab { get; }
        public override abstract ITransformViewAdapter PooledElementContainer { get; }
        public override abstract IImageViewAdapter SelectorImage { get; }
        public override abstract ILabelViewAdapter TitleLabel { get; }
        public override abstract ILabelViewAdapter DescriptionLabel { get; }
        public abstract ILabelViewAdapter ClassificationLabel { get; }
        public abstract ILabelViewAdapter HealthLabel { get; }
        public override abstract Texture2D BlurMaskTexture { get; }

        /// <summary>
        /// Base Show runs only when this call activates the menu object, so Show on an already
        /// active menu does nothing.
        /// </summary>
        public override void Show()
        {
            if (!_menuGameObject.activeSelf)
            {
                _menuGameObject.SetActive(true);
                base.Show();
            }
        }

        /// <summary>
        /// Mirrors Show: the menu is deactivated and base Hide runs only if the object was active,
        /// so hiding twice runs base Hide once.
        /// </summary>
        public override void Hide()
        { 
            if (_menuGameObject.activeSelf)
            {
                _menuGameObject.SetActive(false);
                base.Hide();
            }
        }
    }
}
