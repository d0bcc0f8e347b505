/*
 * Flashes a full-screen texture each time the player is poisoned, then fades it away. SetPlayer
 * hooks the statistics Poisoned event and OnDestroy releases it. The handler restarts a
 * five-second alpha tween from opaque white, and the tween's completion disables the texture.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class PoisonScreenEffect : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private UTextureViewAdapter _view = default;

        private IPlayer _player;

        public IPlayer Player => _player;

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("PoisonScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }

            // Hidden at start, so the overlay appears only after the first Poisoned event.
            _view.Enabled = false;
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as UTextureViewAdapter;
            if (_view == null)
            {
                Debug.LogError("PoisonScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _player.Statistics.Poisoned += PlayerStatistics_Poisoned;
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.Statistics.Poisoned -= PlayerStatistics_Poisoned;
            }
        }

        private void PlayerStatistics_Poisoned()
        {
            // Stops any running fade without its completion callback, so that callback cannot
            // disable the texture right after a new poisoning re-enables it.
            LeanTween.cancel(gameObject, false);
            _view.Enabled = true;
            _view.Color = Color.white;

            LeanTween.value(gameObject, 1.0f, 0.0f, 5.0f)
                .setOnUpdate(Fade_OnUpdate)
                .setOnComplete(Fade_OnComplete);
        }

        /// <summary>
        /// Keeps the current RGB and writes only the tween's alpha; for example, 0.4 gives white at
        /// 40% opacity.
        /// </summary>
        private void Fade_OnUpdate(float value)
        {
            Color color = _view.Color;
            color.a = value;
            _view.Color = color;
        }

        private void Fade_OnComplete()
        {
            _view.Enabled = false;
        }
    }
}
