/*
 * Supplies the inspector-assigned damage indicator prefab and container that IndicatorPresenter
 * uses to instantiate indicators and parent them.
 */
using Prinelix.Crafting;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI
    ;

namespace Prinelix.UI
{
    public class UIndicatorView : IndicatorViewBase
    {
        [SerializeField] private DamageIndicatorElement _indicatorPrefab;
        [SerializeField] private TransformViewAdapter _indicatorContainer;

        public override DamageIndicatorElement IndicatorPrefab => _indicatorPrefab;

        public override ITransformViewAdapter IndicatorContainer => _indicatorContainer;
    }
}
