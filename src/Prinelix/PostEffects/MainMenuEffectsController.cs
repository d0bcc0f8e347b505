/*
 * Drives a blur post-process setting in the camera's profile in answer to main-menu open and close
 * events. OnEnable finds the BlurSettings in the camera's PrinelixPfxLayer profile and disables
 * itself if there are none; otherwise it listens for MainMenuOpenedEvent. Opening sets a white
 * mask and fades alpha in over 0.15 seconds, and closing fades it out and then switches the
 * setting off.
 */
using Prinelix.Events;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    public class MainMenuEffectsController : MonoBehaviour, IMenuEffectsController
    {
        [SerializeField]
        private Camera _camera;

        private BlurSettings _settings;

        #region ––– MonoBehaviours –––

        private void OnEnable()
        {
            var layer = _camera.GetComponent<PrinelixPfxLayer>();

            var profile = layer.Profile;

            if (profile == null || !profile.TryGetSettings(out _settings))
            {
                enabled = false;
                return;
            }

            // The listener is added only after the settings were found.
            EventManager.AddListener<MainMenuOpenedEvent>(EventManager_MainMenuOpened);
        }

        private void OnDisable()
        {
            EventManager.RemoveListener<MainMenuOpenedEvent>(EventManager_MainMenuOpened);
        }

        #endregion

        public void SetMaskTexture(Texture2D texture)
        {
            _settings.BlurMask.Override(texture);
        }

        public void Show()
        {
            _settings.enabled.Override(true);

            // Alpha is forced to 0 before the tween, so the fade starts from transparent even if a
            // Hide stopped part-way.
            Fade_Callback(0);

            // Cancelling tweens on this object also drops a running Hide, so its completion
            // callback cannot switch the effect off after Show.
            LeanTween.cancel(gameObject);

            LeanTween.value(gameObject, 0f, 1f, 0.15f)
                .setOnUpdate(Fade_Callback)
                .setIgnoreTimeScale(true);
        }

        public void Hide()
        {
            LeanTween.cancel(gameObject);

            LeanTween.value(gameObject, 1f, 0f, 0.15f)
                .setOnUpdate(Fade_Callback)
                .setOnComplete(() =>
                {
                    // The setting is switched off only after alpha has reached 0, so the blur
                    // fades out instead of vanishing at once.
                    _settings.enabled.Override(false);
                })
                .setIgnoreTimeScale(true);
        }

        private void EventManager_MainMenuOpened(MainMenuOpenedEvent e)
        {

            if (e.Opened)
            {
                SetMaskTexture(Texture2D.whiteTexture);
                Show();
            }
            else
            {
                Hide();
            }
        }

        private void Fade_Callback(float value)
        {
            _settings.Alpha.Override(value);
        }
    }
}
