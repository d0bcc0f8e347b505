/*
 * Darkens the screen according to the player's drowning level. SetPlayer subscribes to
 * DrowningUpdated and DrowningRestored, and OnDestroy removes both handlers. Each update shows the
 * texture tinted black with the reported value as alpha, and a restore hides it. Start keeps the
 * texture hidden until the first update.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class DrowningScreenEffect : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private UTextureViewAdapter _view = default;

        private IPlayer _player;

        public IPlayer Player => _player;

        private void Start()
        {
            // Falls back to the shared null view so the handlers below never dereference a null
            // adapter.
            if (_view == null)
            {
                Debug.LogError("DrowningScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }

            _view.Enabled = false;
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as UTextureViewAdapter;
            if (_view == null)
            {
                Debug.LogError("DrowningScreenEffect:: No view component assigned!");
                _view = NullRawTextureViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _player.Statistics.DrowningUpdated += PlayerStatistics_DrowningUpdated;
            _player.Statistics.DrowningRestored += PlayerStatistics_DrowningRestored;
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.Statistics.DrowningUpdated -= PlayerStatistics_DrowningUpdated;
                _player.Statistics.DrowningRestored -= PlayerStatistics_DrowningRestored;
            }
        }

        private void PlayerStatistics_DrowningUpdated(float value)
        {
            // The value is used directly as alpha, so 0.3 gives black at 30% opacity; this method
            // does not clamp it.
            _view.Enabled = true;
            _view.Color = new Color(0.0f, 0.0f, 0.0f, value);
        }

        private void PlayerStatistics_DrowningRestored()
        {
            _view.Enabled = false;
        }
    }
}
