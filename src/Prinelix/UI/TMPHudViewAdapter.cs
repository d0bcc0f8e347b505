/*
 * Defines what the HUD presenter needs from its view and supplies two implementations: one backed
 * by inspector-assigned Unity components and a null object used when no view is set. HudPresenter
 * toggles and colours the two cursors, writes the item name, fades ItemActionGroup, clones
 * ActionHudElementPrefab for prompts and moves those clones between the two containers.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class HudViewAdapterBase : ViewAdapterBase
    {
        #region Properties
        public abstract IImageViewAdapter DefaultCursor { get; }
        public abstract IImageViewAdapter InteractingCursor { get; }
        public abstract ILabelViewAdapter ItemNameLabel { get; }
        /// <summary>
        /// Fixed prompt for climbing, shown and formatted on climb changes rather than taken from
        /// the pool.
        /// </summary>
        public abstract ActionHudElementViewAdapterBase ClimbUI { get; }
        /// <summary>
        /// Template cloned by the prompt pool when its stack is empty.
        /// </summary>
        public abstract ActionHudElementViewAdapterBase ActionHudElementPrefab { get; }
        /// <summary>
        /// Parent of the prompts currently shown; HudPresenter hides it when no prompt is active.
        /// </summary>
        public abstract ITransformViewAdapter ActionHudElementsContainer { get; }
        /// <summary>
        /// Parent of idle pooled prompts, kept apart from the visible list.
        /// </summary>
        public abstract ITransformViewAdapter PooledActionHudElementsContainer { get; }
        /// <summary>
        /// Faded out by HudPresenter on leave and set back to full alpha on select and reset.
        /// </summary>
        public abstract ICanvasGroupViewAdapter ItemActionGroup { get; }
        #endregion
    }

    /// <summary>
    /// Returns the serialized references unchanged; nothing here checks them, so an unassigned slot
    /// reaches the presenter as null.
    /// </summary>
    public class TMPHudViewAdapter : HudViewAdapterBase
    {
        #region Serialized
        [SerializeField]
        private UImageViewAdapter _defaultCursor = null;

        [SerializeField]
        private UImageViewAdapter _interactingCursor = null;

        [SerializeField]
        private TMPLabelViewAdapter _itemNameLabel = null;

        [SerializeField]
        private TMPActionHudElementViewAdapter _climbUI = null;

        [SerializeField]
        private TMPActionHudElementViewAdapter _actionHudElementPrefab = null;

        [SerializeField]
        private TransformViewAdapter _actionHudElementsContainer = null;

        [SerializeField]
        private TransformViewAdapter _pooledActionHudElementsContainer = null;

        [SerializeField]
        private UCanvasGroupViewAdapter _itemActionGroup = null;
        #endregion

        #region Properties
        public override IImageViewAdapter DefaultCursor
        {
            get { return _defaultCursor; }
        }
        public override IImageViewAdapter InteractingCursor
        {
            get { return _interactingCursor; }
        }
        public override ILabelViewAdapter ItemNameLabel
        {
            get { return _itemNameLabel; }
        }
        public override ActionHudElementViewAdapterBase ClimbUI
        {
            get { return _climbUI; }
        }
        public override ActionHudElementViewAdapterBase ActionHudElementPrefab
        {
            get { return _actionHudElementPrefab; }
        }
        public override ITransformViewAdapter ActionHudElementsContainer
        {
            get { return _actionHudElementsContainer; }
        }
        public override ITransformViewAdapter PooledActionHudElementsContainer
        {
            get { return _pooledActionHudElementsContainer; }
        }
        public override ICanvasGroupViewAdapter ItemActionGroup
        {
            get { return _itemActionGroup; }
        }
        #endregion
    }

    /// <summary>
    /// Every accessor returns a shared null adapter; ClimbUI and ActionHudElementPrefab return the
    /// same NullActionHudElementViewAdapter instance, and both containers return the same null
    /// transform.
    /// </summary>
    public class NullHudViewAdapter : HudViewAdapterBase
    {
        #region Fields
        private static NullHudViewAdapter _instance = new NullHudViewAdapter();
        #endregion

        #region Properties
        public static NullHudViewAdapter Instance
        {
            get { return _instance; }
        }

        public override IImageViewAdapter DefaultCursor
        {
            get { return NullViewAdapter<global::NullImageViewAdapter>.Instance; }
        }
        public override IImageViewAdapter InteractingCursor
        {
            get { return NullViewAdapter<global::NullImageViewAdapter>.Instance; }
        }
        public override ILabelViewAdapter ItemNameLabel
        {
            get { return NullViewAdapter<NullLabelViewAdapter>.Instance; }
        }
        public override ActionHudElementViewAdapterBase ClimbUI
        {
            get { return NullActionHudElementViewAdapter.Instance; }
        }
        public override ActionHudElementViewAdapterBase ActionHudElementPrefab
        {
            get { return NullActionHudElementViewAdapter.Instance; }
        }
        public override ITransformViewAdapter ActionHudElementsContainer
        {
            get { return NullObject<NullTransformViewAdapter>.Instance; }
        }
        public override ITransformViewAdapter PooledActionHudElementsContainer
        {
            get { return NullObject<NullTransformViewAdapter>.Instance; }
        }
        public override ICanvasGroupViewAdapter ItemActionGroup
        {
            get { return NullViewAdapter<NullCanvasGroupViewAdapter>.Instance; }
        }
        #endregion
    }
}
