using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// The parts of a radial menu view that RadialMenuPresenterBase lays out and fills.
    /// </summary>
    /// <typeparam name="TModel">The data one element choice stands for.</typeparam>
    /// <typeparam name="TElement">The element component made from ElementPrefab.</typeparam>
    public abstract class RadialMenuViewAdapterBase<TModel, TElement> : ViewAdapterBase
        where TModel : class, IRadialMenuModel
        where TElement : Component, IRadialMenuElement<TModel>
    {
        #region Properties
        /// <summary>
        /// The whole menu.
        /// </summary>
        public abstract ICanvasGroupViewAdapter CanvasGroup { get; }

        /// <summary>
        /// Title and description of the element under the selector; faded out while none is.
        /// </summary>
        public abstract ICanvasGroupViewAdapter DetailsCanvasGroup { get; }

        /// <summary>
        /// Parent of the element positions; its origin is the centre of the ring.
        /// </summary>
        public abstract ITransformViewAdapter ElementContainer { get; }

        public abstract TElement ElementPrefab { get; }

        /// <summary>
        /// One position on the ring. Its local position in the prefab is the offset of the top
        /// position from the centre; the other positions are that offset turned about the centre.
        /// </summary>
        public abstract ITransformViewAdapter ElementPlaceholderPrefab { get; }

        /// <summary>
        /// Holds the elements and positions that are not in use.
        /// </summary>
        public abstract ITransformViewAdapter PooledElementContainer { get; }

        /// <summary>
        /// Turned to point at the element under the selector.
        /// </summary>
        public abstract IImageViewAdapter SelectorImage { get; }

        public abstract ILabelViewAdapter TitleLabel { get; }
        public abstract ILabelViewAdapter DescriptionLabel { get; }
        public abstract Texture2D BlurMaskTexture { get; }
        #endregion
    }
}
