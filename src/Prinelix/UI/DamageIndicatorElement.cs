/*
 * Fades a damage indicator's image out, then destroys the indicator. The fade uses LeanTween from
 * alpha 1 to 0 over _fadeDuration seconds, 4 by default, along _fadeCurve. Each update writes only
 * the alpha channel.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
    public class DamageIndicatorElement : IndicatorElementBase
    {
        [SerializeField] private float _fadeDuration = 4f;
        [SerializeField] private LeanTweenType _fadeCurve = LeanTweenType.linear;

        private void Start()
        {
            LeanTween.value(gameObject, 1f, 0f, _fadeDuration)
                .setEase(_fadeCurve)
                .setOnUpdate(Fade_OnUpdate)
                .setOnComplete(Fade_OnComplete);
        }

        private void Fade_OnUpdate(float value)
        {
            var color = View.IndicatorImage.Color;
            color.a = value;
            View.IndicatorImage.Color = color;
        }

        private void Fade_OnComplete()
        {
            // Once destroyed, IndicatorPresenter detects it in Update and drops it from its list.
            BravaNia.Destroy(gameObject);
        }
    }
}
