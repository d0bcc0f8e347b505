/*
 * Binds the inspector-assigned image adapter to the indicator element view contract.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    public class UIndicatorElementView : IndicatorElementViewBase
    {
        [SerializeField] private UImageViewAdapter _indicatorImage;

        public override IImageViewAdapter IndicatorImage => _indicatorImage;
    }
}
