/*
 * Flashes a full-screen texture when the player takes damage, then fades it out. SetPlayer
 * subscribes to the statistics Damaged event and OnDestroy unsubscribes. Each hit resets the
 * texture to opaque white and starts a five-second alpha tween; when that tween completes, the
 * texture is hidden again.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class DamageScreenEffect : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private UTextureViewAdapter _view = default;

        private IPlayer _player;

        public IPlayer Player => _player;

        private void Start()
        {
            // A missing inspector reference is replaced by the shared null view, so later Enabled
            // and Color writes still have a target.
            if (_view == null)
            {
                Debug.LogError("DamageScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }

            _view.Enabled = false;
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as UTextureViewAdapter;
            if (_view == null)
            {
                Debug.LogError("DamageScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _player.Statistics.Damaged += PlayerStatistics_Damaged;
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.Statistics.Damaged -= PlayerStatistics_Damaged;
            }
        }

        private void PlayerStatistics_Damaged()
        {
            // Cancelling without running the completion callback stops an earlier fade. A second
            // hit then restarts at full alpha, and the old tween cannot hide the texture.
            LeanTween.cancel(gameObject, false);
            _view.Enabled = true;
            _view.Color = Color.white;

            // The tween reports 1 at the moment of the hit and reaches 0 five seconds later;
            // Fade_OnUpdate applies each value as alpha.
            LeanTween.value(gameObject, 1.0f, 0.0f, 5.0f)
                .setOnUpdate(Fade_OnUpdate)
                .setOnComplete(Fade_OnComplete);
        }

        /// <summary>
        /// Only the alpha channel changes, so the white RGB set at the hit is kept.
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
