/*
 * Shows a crafting material tooltip, fading it in and out with LeanTween using unscaled time. Show
 * resets alpha to 0, activates the object, and starts a delayed fade-in. Hide fades to 0 and only
 * runs the base Hide once the fade completes. Each call cancels any running tween on this object
 * first, so a newer call stops an older fade from finishing. SetPosition scales screen pixels into
 * the parent RectTransform's size.
 */
using Prinelix.Utilities.UGUI;
using UnityEngine;

namespace Prinelix.UI
{
    public class UCraftingMaterialTooltipViewAdapter : CraftingMaterialTooltipViewAdapterBase
    {
        [SerializeField] private GameObjectViewAdapter _tooltipGameObject;
        [SerializeField] private UCanvasGroupViewAdapter _canvasGroup;
        [SerializeField] private TMPLabelViewAdapter _descriptionLabel;

        public override void Show()
        {
            ResetFade();

            _tooltipGameObject.Active = true;

            base.Show();

            LeanTween.cancel(gameObject);
            // With alpha just reset to 0, the duration works out to (1 - 0) * 0.2 = 0.2 s, after a
            // 0.7 s delay.
            LeanTween.value(gameObject, Fade_OnUpdate, _canvasGroup.Alpha, 1f, (1f - _canvasGroup.Alpha) * 0.2f)
                .setDelay(0.7f)
                .setIgnoreTimeScale(true);
        }

        public override void Hide()
        {
            LeanTween.cancel(gameObject);
            // The object stays active, and the base Hide is deferred until this 0.2 s fade
            // finishes.
            LeanTween.value(gameObject, Fade_OnUpdate, _canvasGroup.Alpha, 0f, 0.2f)
                .setOnComplete(FadeOut_OnComplete)
                .setIgnoreTimeScale(true);
        }

        public override void SetPosition(Vector2 screenPosition)
        {
            RectTransform parentRect = transform.parent as RectTransform;
            float widthFactor = parentRect.sizeDelta.x / Screen.width;
            float heightFactor = parentRect.sizeDelta.y / Screen.height;
            // This scales screen pixels by the parent size over the screen size. Example: a
            // 1920x1080 parent on a 3840x2160 screen gives factors of 0.5, so the point (1000,
            // 500) becomes (500, 250).
            Vector2 position = new Vector2(screenPosition.x * widthFactor, screenPosition.y * heightFactor);
            (transform as RectTransform).anchoredPosition = position;
        }

        public override void SetDescription(string text)
        {
            _descriptionLabel.Text = text;
        }

        private void Fade_OnUpdate(float value)
        {
            _canvasGroup.Alpha = value;
        }

        private void FadeOut_OnComplete()
        {
            ResetFade();

            _tooltipGameObject.Active = false;

            base.Hide();
        }

        private void ResetFade()
        {
            _canvasGroup.Alpha = 0f;
        }
    }
}
