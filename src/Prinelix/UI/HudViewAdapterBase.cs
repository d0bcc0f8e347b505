/*
 * Declares the view contracts for a single action prompt and for the radial attribute bar, each
 * paired with a null-object implementation that presenters fall back to when no real view is
 * assigned. The null versions hand out shared null sub-adapters from NullViewAdapter, so presenter
 * code can set labels, fills and alpha without checking for a missing view.
 */
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// One prompt row; HudPresenter pools these and writes its localized sentence to PressLabel.
    /// </summary>
    public abstract class ActionHudElementViewAdapterBase : ViewAdapterBase
    {
        public abstract ILabelViewAdapter PressLabel { get; }

        public abstract ILabelViewAdapter KeyLabel { get; }

        public abstract IFilledImageViewAdapter KeyFill { get; }

        public abstract ILabelViewAdapter ActionLabel { get; }
    }

    public class NullActionHudElementViewAdapter : ActionHudElementViewAdapterBase
    {
        #region Fields
        /// <summary>
        /// Single shared instance, created with the class and returned by Instance.
        /// </summary>
        private static NullActionHudElementViewAdapter _instance = new NullActionHudElementViewAdapter();
        #endregion

        #region Properties
        public static NullActionHudElementViewAdapter Instance
        {
            get { return _instance; }
        }

        public override ILabelViewAdapter PressLabel
        {
            get { return NullViewAdapter<NullLabelViewAdapter>.Instance; }
        }
        public override ILabelViewAdapter KeyLabel
        {
            get { return NullViewAdapter<NullLabelViewAdapter>.Instance; }
        }
        public override IFilledImageViewAdapter KeyFill
        {
            get { return NullViewAdapter<NullFilledImageViewAdapter>.Instance; }
        }
        public override ILabelViewAdapter ActionLabel
        {
            get { return NullViewAdapter<NullLabelViewAdapter>.Instance; }
        }
        #endregion
    }

    /// <summary>
    /// Surface driven by RadialBarPresenter: CanvasGroup is toggled and faded, RadialBar receives
    /// the fill, and SetIcon picks the icon for the attribute type.
    /// </summary>
    public abstract class RadialBarViewAdapterBase : ViewAdapterBase
    {
        #region Properties
        public abstract ICanvasGroupViewAdapter CanvasGroup { get; }
        public abstract IFilledImageViewAdapter RadialBar { get; }
        #endregion

        #region Methods
        public abstract void SetIcon(IconType iconType);
        #endregion
    }

    public class NullRadialBarViewAdapter : RadialBarViewAdapterBase
    {
        #region Fields
        private static NullRadialBarViewAdapter _instance = new NullRadialBarViewAdapter();
        #endregion

        #region Properties
        public static NullRadialBarViewAdapter Instance
        {
            get { return _instance; }
        }

        public override ICanvasGroupViewAdapter CanvasGroup
        {
            get { return NullViewAdapter<NullCanvasGroupViewAdapter>.Instance; }
        }
        public override IFilledImageViewAdapter RadialBar
        {
            get { return NullViewAdapter<NullFilledImageViewAdapter>.Instance; }
        }
        #endregion

        #region Methods
        public override void SetIcon(IconType iconType)
        {
            // The null bar has no icon to set, so the call only logs an error.
            Debug.LogError("NullRadialBarViewAdapter::SetIcon:: Not implemented!");
        }
        #endregion
    }
}
