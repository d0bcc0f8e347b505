/*
 * Base view for the quick-crafting radial menu. Subclasses supply every part the radial base
 * needs, and this class adds one serialized root object that Show and Hide switch on and off.
 */
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A view adapter for a radial menu to abstract away implementation.
    /// </summary>
    public abstract class QuickCrafterRadialMenuViewAdapterBase : RadialMenuViewAdapterBase<CraftingData, QuickCrafterRadialMenuElement>
    {
        /// <summary>
        /// Show and Hide compare this object's activeSelf, so the base Show or Hide runs only on a
        /// real change. A second Show on an open menu does nothing.
        /// </summary>
        [SerializeField]
        private GameObject _menuGameObject;

        public abstract override ICanvasGroupViewAdapter CanvasGroup { get; }
        public abstract override ICanvasGroupViewAdapter DetailsCanvasGroup { get; }
        public abstract override ITransformViewAdapter ElementContainer { get; }
        public abstract override QuickCrafterRadialMenuElement ElementPrefab { get; }
        public abstract override ITransformViewAdapter ElementPlaceholderPrefab { get; }
        public abstract override ITransformViewAdapter PooledElementContainer { get; }
        public abstract override IImageViewAdapter SelectorImage { get; }
        public abstract override ILabelViewAdapter TitleLabel { get; }
        public abstract override ILabelViewAdapter DescriptionLabel { get; }
        /// <summary>
        /// The radial presenter passes this texture to the menu effects each time it shows.
        /// </summary>
        public abstract override Texture2D BlurMaskTexture { get; }

        protected QuickCrafterRadialMenuViewAdapterBase() { }

        public override void Show()
        {
            if (!_menuGameObject.activeSelf)
            {
                _menuGameObject.SetActive(true);
                base.Show();
            }
        }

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
