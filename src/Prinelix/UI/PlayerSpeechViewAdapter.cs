/*
 * View adapters for the player speech subtitles. PlayerSpeechViewAdapter fades a canvas group in
 * and out over 0.15 s with LeanTween, and tracks a fade-out in progress so that Show can cancel
 * it. NullPlayerSpeechViewAdapter returns null canvas and label adapters for use when no real view
 * is present.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class PlayerSpeechViewAdapterBase : ViewAdapterBase
    {
        public abstract ICanvasGroupViewAdapter CanvasGroup { get; }
        public abstract ILabelViewAdapter SubtitlesLabel { get; }
    }

    public class PlayerSpeechViewAdapter : PlayerSpeechViewAdapterBase
    {
        [SerializeField]
        UCanvasGroupViewAdapter _canvasGroup;
        [SerializeField]
        public TMPLabelViewAdapter _subtitlesLabel;

        /// <summary>
        /// True from the start of Hide until the fade-out completes, so Show can interrupt it.
        /// </summary>
        bool _hiding;

        public override ICanvasGroupViewAdapter CanvasGroup
        {
            get
            {
                return _canvasGroup;
            }
        }

        public override ILabelViewAdapter SubtitlesLabel
        {
            get
            {
                return _subtitlesLabel;
            }
        }

        public override void Show()
        {
            // Shows only when the canvas is inactive or fading out; an already visible canvas is
            // left as it is.
            if (!_canvasGroup.gameObject.activeSelf || _hiding)
            {
                if (_hiding)
                {
                    // Cancels the fade-out tween on this object, so FadedOut does not fire and
                    // deactivate the canvas after Show.
                    LeanTween.cancel(gameObject);
                    _hiding = false;
                }
                _canvasGroup.gameObject.SetActive(true);
                // Fades alpha from 0 to 1 even when interrupting a fade-out, so an interrupted
                // fade restarts from fully transparent.
                LeanTween.value(gameObject, Fade, 0f, 1f, 0.15f);
                base.Show();
            }
        }

        public override void Hide()
        {
            // Hiding an inactive canvas does nothing, and base.Hide is reached only through
            // FadedOut.
            if (_canvasGroup.gameObject.activeSelf)
            {
                _hiding = true;
                LeanTween.value(gameObject, Fade, 1f, 0f, 0.15f).setOnComplete(FadedOut);
            }
        }

        /// <summary>
        /// Runs when the fade-out finishes: it deactivates the canvas and only then calls the base
        /// Hide.
        /// </summary>
        void FadedOut()
        {
            _hiding = false;
            _canvasGroup.gameObject.SetActive(false);
            base.Hide();
        }

        void Fade(float value)
        {
            _canvasGroup.Alpha = value;
        }
    }

    public class NullPlayerSpeechViewAdapter : PlayerSpeechViewAdapterBase
    {
        #region Static
        /// <summary>
        /// The shared instance that PlayerSpeech falls back to when it has no usable view.
        /// </summary>
        public static NullPlayerSpeechViewAdapter Instance { get; } = new NullPlayerSpeechViewAdapter();
        #endregion

        #region Properties
        public override ICanvasGroupViewAdapter CanvasGroup
        {
            get
            {
                return NullViewAdapter<NullCanvasGroupViewAdapter>.Instance;
            }
        }

        public override ILabelViewAdapter SubtitlesLabel
        {
            get
            {
                return NullViewAdapter<NullLabelViewAdapter>.Instance;
            }
        }
        #endregion
    }
}
