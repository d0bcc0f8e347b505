/*
 * Drives an oxygen HUD from the player. SetPlayer subscribes to the camera's ToggleUnderwater
 * event and the statistics' OxygenUpdated event, and OnDestroy unsubscribes both. Each handler
 * forwards its value to the view unless the player is invincible. A null player is accepted and
 * leaves the presenter unsubscribed.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class OxygenHudPresenter : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private PlayerOxygenHudViewAdapterBase _view = default;

        private IPlayer _player;

        IPlayer INeedPlayerComponent.Player => _player;

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("OxygenHudPresenter:: No view component assigned!");
                _view = NullPlayerOxygenHudViewAdapter.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as PlayerOxygenHudViewAdapterBase;
            if (_view == null)
            {
                Debug.LogError("OxygenHudPresenter:: No view component assigned!");
                _view = NullPlayerOxygenHudViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            if (_player != null)
            {
                _player.PlayerCamera.ToggleUnderwater += PlayerCamera_ToggleUnderwater;
                _player.Statistics.OxygenUpdated += Statistics_OxygenUpdated;
            }
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.PlayerCamera.ToggleUnderwater -= PlayerCamera_ToggleUnderwater;
                _player.Statistics.OxygenUpdated -= Statistics_OxygenUpdated;
            }
        }

        private void PlayerCamera_ToggleUnderwater(bool underwater)
        {
            // While the player is invincible, the update is dropped rather than queued, so the
            // view keeps its last state. For example, oxygen falling to 0.2 during invincibility
            // appears only with the next OxygenUpdated event after it ends.
            if (_player != null && _player.Statistics.Invincible)
            {
                return;
            }

            _view.UpdateUnderwater(underwater);
        }

        private void Statistics_OxygenUpdated(float oxygen)
        {
            if (_player != null && _player.Statistics.Invincible)
            {
                return;
            }

            _view.UpdateOxygen(oxygen);
        }
    }
}
