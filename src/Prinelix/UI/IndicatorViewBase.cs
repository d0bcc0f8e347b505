/*
 * Contract giving the indicator prefab and the container indicators are parented to.
 */
namespace Prinelix.UI
{
    public abstract class IndicatorViewBase : ViewAdapterBase
    {
        public abstract DamageIndicatorElement IndicatorPrefab { get; }

        public abstract ITransformViewAdapter IndicatorContainer { get; }
    }
}
