/*
 * Fallback indicator view used by IndicatorPresenter. Its container is a null transform adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class NullIndicatorViewBase : IndicatorViewBase
    {
        private static NullIndicatorViewBase _Instance = new NullIndicatorViewBase();
        public static NullIndicatorViewBase Instance { get { return _Instance; } }

        /// <summary>
        /// A get-only auto-property that is never assigned, so it returns null.
        /// </summary>
        public override DamageIndicatorElement IndicatorPrefab { get; }

        public override ITransformViewAdapter IndicatorContainer => NullObject<NullTransformViewAdapter>.Instance;
    }
}
