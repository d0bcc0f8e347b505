/*
 * Shows a spyglass overlay with a blurred surround while the player's spyglass is active.
 * SetPlayer finds the menu effects controller on the player's camera, and Start subscribes to the
 * spyglass Toggled event, so SetPlayer must run before Start. Activation fades the screen out and
 * back in, applies the blur mask and fades the overlay image in. Deactivation fades the image out
 * and then hides both the image and the blur.
 */
using UnityEngine;
using Prinelix.PostEffects;

namespace Prinelix.UI
{
    public class SpyGlassScreenEffect : ControllerBase, INeedPlayerComponent
    {
        public const float FADE_DURATION = 0.5f;

        [SerializeField]
        private UImageViewAdapter _view = default;
        [SerializeField]
        private Texture2D _blurMaskTexture = default;

        private IPlayer _player;
        private IMenuEffectsController _menuEffects;

        public IPlayer Player => _player;

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            // A camera without that component gets the shared null controller, so later
            // SetMaskTexture, Show and Hide calls need no null checks.
            _menuEffects = (IMenuEffectsController)_player.PlayerCamera.Camera.GetComponent<MainMenuEffectsController>() ?? NullObject<NullMenuEffectsController>.Instance;
        }

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("SpyGlassScreenEffect:: No view component assigned!");
            }

            _menuEffects = _menuEffects ?? NullObject<NullMenuEffectsController>.Instance;

            _player.SpyGlass.Toggled += SpyGlass_Toggled;
            _view.Enabled = false;
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as UImageViewAdapter;
            if (_view == null)
            {
                Debug.LogError("SpyGlassScreenEffect:: No view component assigned!");
            }
        }

        private void SpyGlass_Toggled(bool activated)
        {
            ToggleEffect(activated);
        }

        private void OnDestroy()
        {
            _player.SpyGlass.Toggled -= this.SpyGlass_Toggled;
        }

        private void ToggleEffect(bool activated)
        {
            // Cancels an unfinished fade in either direction before starting a new one. Turning
            // off always fades from alpha 1, even if a fade-in was interrupted.
            LeanTween.cancel(gameObject);

            if (activated)
            {
                _view.Enabled = activated;

                // The screen fader goes out and then back in, 0.5 seconds each, around the switch
                // to the spyglass view. Either call is skipped if no Fader instance exists.
                Singleton<Fader>.Instance?.FadeOut(FADE_DURATION, FadeMode.Solid, () =>
                {
                    Singleton<Fader>.Instance?.FadeIn(FADE_DURATION, FadeMode.Solid);
                });

                _menuEffects.SetMaskTexture(_blurMaskTexture);
                _menuEffects.Show();

                LeanTween.value(gameObject, Fade, 0.0f, 1.0f, FADE_DURATION);
            }
            else
            {
                LeanTween.value(gameObject, Fade, 1.0f, 0.0f, FADE_DURATION)
                    .setOnComplete(FadedOut);
            }
        }

        private void FadedOut()
        {
            _view.Enabled = false;
            _menuEffects?.Hide();
        }

        private void Fade(float value)
        {
            _view.Color = new Color(_view.Color.r, _view.Color.g, _view.Color.b, value);
        }
    }
}
