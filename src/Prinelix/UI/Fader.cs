/*
 * Full-screen fade overlay driven by MEC coroutines on unscaled time. FadeIn lowers the overlay's
 * alpha toward 0 and then hides the view, and FadeOut raises it toward 1 and leaves the view
 * shown. Every fade starts through ResetFade, which kills any running fade, picks the solid image
 * or the custom texture, and sets the starting alpha, so only one fade runs at a time. The _Async
 * methods wrap a fade so another Timing coroutine can wait for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

namespace Prinelix.UI
{
	public class Fader : Singleton<Fader>
	{
        [SerializeField]
        private FaderView _view;

        /// <summary>
        /// True from the first step of a fade sequence until that sequence ends or ResetFade runs.
        /// </summary>
        private bool _isFading = false;
        private CoroutineHandle _fadeInSequence;
        private CoroutineHandle _fadeOutSequence;

        /// <summary>
        /// Easing curve used by later fades; Cubic is also the value that ResetEase restores.
        /// </summary>
        private EasingType _ease = EasingType.Cubic;

        public bool IsFading { get { return _isFading; } }
        /// <summary>
        /// Reads the overlay's alpha, where 0 is clear and 1 fully covers.
        /// </summary>
        public float CurrentValue { get { return _view.CanvasGroup.Alpha; } }

        private void Awake()
        {
            // Gives the solid image its default color before any fade is requested.
            ResetColor();
        }

        public void SetCustomTexture(Texture2D texture)
        {
            _view.CustomTexture.Texture = texture;
        }

        public void SetFadeColor(Color color)
        {
            _view.Image.Color = color;
        }

        public void SetFadeEasing(EasingType ease)
        {
            _ease = ease;
        }

        public void ResetColor()
        {
            SetFadeColor(new Color(0.11f, 0.13f, 0.15f));
        }

        public void ResetEase()
        {
            _ease = EasingType.Cubic;
        }

        public void ResetFade(FadeMode mode, FadeDirection fade)
        {
            // In starts from alpha 1, and any other direction starts from 0.
            ResetFade(mode, fade == FadeDirection.In ? 1f : 0f);
        }

        public void ResetFade(FadeMode mode, float value)
        {
            Timing.KillCoroutines(_fadeInSequence);
            Timing.KillCoroutines(_fadeOutSequence);

            // A mode that is neither Custom nor Solid turns off both the texture and the image.
            var isCustomTexture = mode == FadeMode.Custom;

            _view.CustomTexture.Enabled = isCustomTexture;
            _view.CustomTexture.transform.gameObject.SetActive(isCustomTexture);

            var isFlatSprite = mode == FadeMode.Solid;

            _view.Image.Enabled = isFlatSprite;
            _view.Image.transform.gameObject.SetActive(isFlatSprite);

            _view.CanvasGroup.Alpha = value;

            _isFading = false;
        }

        public float FadeIn_Async(float time, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            // The returned value is meant for yield return inside a Timing coroutine, which then
            // waits until this fade's handle finishes.
            return Timing.WaitUntilDone(FadeIn(time, mode, callback));
        }

        public CoroutineHandle FadeIn(float time, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            ResetFade(mode, 1f);
            _fadeInSequence = Timing.RunCoroutine(FadeIn_Sequence(time, callback));
            return _fadeInSequence;
        }

        public CoroutineHandle FadeIn(float time, float from, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            ResetFade(mode, from);
            _fadeInSequence = Timing.RunCoroutine(FadeIn_Sequence(time, callback));
            return _fadeInSequence;
        }

        private IEnumerator<float> FadeIn_Sequence(float time, Action callback = null)
        {
            _isFading = true;
            _view.Show();

            // A zero time jumps straight to clear, runs the callback and hides the view, without
            // waiting a frame.
            if (time == 0f)
            {
                _view.CanvasGroup.Alpha = 0f;
                callback?.Invoke();
                _view.Hide();
                _isFading = false;
                yield break;
            }

            var from = _view.CanvasGroup.Alpha;
            // rate scales the timer so the easing input runs from 0 to from over time. For
            // example, from 1 and time 2 give rate 0.5, so at timer 1 the input is 0.5.
            var rate = from / time;
            var timer = 0f;
            while (timer < time)
            {
                // Unscaled time keeps fades moving while Time.timeScale is 0.
                timer += Time.unscaledDeltaTime;

                var alpha = Mathf.Max(0f, from - Easing.EaseIn(timer * rate, _ease));
                _view.CanvasGroup.Alpha = alpha;

                yield return 0f;
            }

            // The callback runs before the view is hidden.
            callback?.Invoke();

            _view.Hide();
            _isFading = false;
        }

        public float FadeOut_Async(float time, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            return Timing.WaitUntilDone(FadeOut(time, mode, callback));
        }

        public float FadeOut_Async(float time, float from, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            return Timing.WaitUntilDone(FadeOut(time, from, mode, callback));
        }

        public CoroutineHandle FadeOut(float time, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            ResetFade(mode, 0f);
            _fadeOutSequence = Timing.RunCoroutine(FadeOut_Sequence(time, callback));
            return _fadeOutSequence;
        }

        public CoroutineHandle FadeOut(float time, float from, FadeMode mode = FadeMode.Solid, Action callback = null)
        {
            ResetFade(mode, from);
            _fadeOutSequence = Timing.RunCoroutine(FadeOut_Sequence(time, callback));
            return _fadeOutSequence;
        }

        private IEnumerator<float> FadeOut_Sequence(float time, Action callback = null)
        {
            _isFading = true;
            _view.Show();

            if (time == 0f)
            {
                _view.CanvasGroup.Alpha = 1f;
                callback?.Invoke();
                _isFading = false;
                yield break;
            }

            var from = _view.CanvasGroup.Alpha;
            // For example, from 0.25 and time 1.5 give rate 0.5, so the easing input ends near
            // 0.75, the distance left to reach 1.
            var rate = Mathf.Clamp01(1f - from) / time;
            var timer = 0f;
            while (timer < time)
            {
                timer += Time.unscaledDeltaTime;

                var alpha = Mathf.Min(1f, from + Easing.EaseOut(timer * rate, _ease));
                _view.CanvasGroup.Alpha = alpha;

                yield return 0f;
            }

            callback?.Invoke();

            // Unlike FadeIn, this leaves the view shown, so the overlay keeps covering the screen.
            _isFading = false;
        }
    }
}
