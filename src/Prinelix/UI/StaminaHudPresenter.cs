/*
 * Feeds stamina state to a HUD view. When given a player, SetPlayer subscribes to the camera's
 * ToggleRunning and OutOfBreath events and the statistics' StaminaUpdated event. Each handler
 * passes its value to the matching view method, and OnDestroy removes all three handlers.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class StaminaHUDPresenter : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private PlayerStaminaHudViewAdapterBase _view = default;

        private IPlayer _player;

        /// <summary>
        /// Explicit interface member, so the player is exposed only through INeedPlayerComponent.
        /// </summary>
        IPlayer INeedPlayerComponent.Player => _player;

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("StaminaHudPresenter:: No view component assigned!");
                // Falls back to the shared null adapter when nothing is set in the inspector, so
                // the handlers need no null checks.
                _view = NullPlayerStaminaHudViewAdapter.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as PlayerStaminaHudViewAdapterBase;
            if (_view == null)
            {
                Debug.LogError("StaminaHudPresenter:: No view component assigned!");
                _view = NullPlayerStaminaHudViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            if (_player != null)
            {
                _player.PlayerCamera.ToggleRunning += PlayerCamera_ToggleRunning;
                _player.PlayerCamera.OutOfBreath += PlayerCamera_OutOfBreath;
                _player.Statistics.StaminaUpdated += Statistics_StaminaUpdated;
            }
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.PlayerCamera.ToggleRunning -= PlayerCamera_ToggleRunning;
                _player.PlayerCamera.OutOfBreath -= PlayerCamera_OutOfBreath;
                _player.Statistics.StaminaUpdated -= Statistics_StaminaUpdated;
            }
        }

        private void PlayerCamera_ToggleRunning(bool running)
        {
            // Every handler returns early while the player is invincible. Running, out-of-breath
            // and stamina changes during that time are dropped, and the HUD keeps its last state
            // until the next event.
            if (_player != null && _player.Statistics.Invincible)
            {
                return;
            }

            _view.UpdateRunning(running);
        }

        private void PlayerCamera_OutOfBreath(bool outOfBreath)
        {
            if (_player != null && _player.Statistics.Invincible)
            {
                return;
            }

            _view.OutOfBreath(outOfBreath);
        }

        private void Statistics_StaminaUpdated(float stamina)
        {
            if (_player != null && _player.Statistics.Invincible)
            {
                return;
            }

            _view.UpdateStamina(stamina);
        }
    }
}
