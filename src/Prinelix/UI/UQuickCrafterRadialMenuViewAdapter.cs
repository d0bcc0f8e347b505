/*
 * Concrete quick-crafting radial view that fills its base's abstract members from
 * inspector-assigned fields. Each property returns its field unchanged, and the base Show and Hide
 * toggle the menu root.
 */
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A concrete implemenation of the view adapter class.
    /// </summary>
    public class UQuickCrafterRadialMenuViewAdapter : QuickCrafterRadialMenuViewAdapterBase
    {
        #region Fields
        /// <summary>
        /// Typed as the concrete element class, so the inspector accepts only a matching prefab.
        /// Its Initialize formats the icon from the first CraftingData's crafting type.
        /// </summary>
        [SerializeField]
        private QuickCrafterRadialMenuElement _elementPrefab;
        /// <summary>
        /// The placeholder prefab and both containers are concrete TransformViewAdapter fields but
        /// are handed out only as ITransformViewAdapter.
        /// </summary>
        [SerializeField]
        private TransformViewAdapter _elementPlaceholderPrefab;
        [SerializeField]
        private TransformViewAdapter _elementContainer;
        [SerializeField]
        private TransformViewAdapter _pooledElementContainer;
        /// <summary>
        /// Exposed as SelectorImage; the field is the concrete UGUI image adapter, but callers see
        /// only IImageViewAdapter.
        /// </summary>
        [SerializeField]
        private UImageViewAdapter _selector;
        [SerializeField]
        private TMPLabelViewAdapter _titleLabel;
        [SerializeField]
        private TMPLabelViewAdapter _descriptionLabel;
        /// <summary>
        /// Both canvas groups are stored as concrete UGUI adapters, and callers reach them only
        /// through ICanvasGroupViewAdapter.
        /// </summary>
        [SerializeField]
        private UCanvasGroupViewAdapter _canvasGroup;
        [SerializeField]
        private UCanvasGroupViewAdapter _detailsCanvasGroup;
        /// <summary>
        /// Returned as BlurMaskTexture. The radial presenter passes it to SetMaskTexture on every
        /// Show, before showing the menu effects.
        /// </summary>
        [SerializeField]
        private Texture2D _blurMaskTexture;
        #endregion

        #region Properties
        public override QuickCrafterRadialMenuElement ElementPrefab => _elementPrefab;
        public override ITransformViewAdapter ElementPlaceholderPrefab => _elementPlaceholderPrefab;
        public override ITransformViewAdapter ElementContainer => _elementContainer;
        public override ITransformViewAdapter PooledElementContainer => _pooledElementContainer;
        public override IImageViewAdapter SelectorImage => _selector;
        public override ILabelViewAdapter TitleLabel => _titleLabel;
        public override ILabelViewAdapter DescriptionLabel => _descriptionLabel;
        public override ICanvasGroupViewAdapter CanvasGroup => _canvasGroup;
        public override ICanvasGroupViewAdapter DetailsCanvasGroup => _detailsCanvasGroup;
        public override Texture2D BlurMaskTexture => _blurMaskTexture;
        #endregion
    }
}
