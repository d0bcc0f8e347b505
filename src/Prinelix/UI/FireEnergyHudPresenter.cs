/*
 * Relays the player's fire lighter events to a fire energy HUD view. SetPlayer subscribes to the
 * lighter's ToggleFiring and EnergyPercentUpdated events on the player's game input. Each handler
 * forwards its value unchanged to the view, and OnDestroy removes both handlers if a player was
 * set.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class FireEnergyHUDPresenter : ControllerBase, INeedPlayerComponent
    {
        [SerializeField]
        private FireEnergyHudViewAdapterBase _view = default;

        private IPlayer _player;

        /// <summary>
        /// Implemented explicitly, so the player is reachable only through the INeedPlayerComponent
        /// interface.
        /// </summary>
        IPlayer INeedPlayerComponent.Player => _player;

        private void Start()
        {
            if (_view == null)
            {
                Debug.LogError("FireEnergyHUDPresenter:: No view component assigned!");
                _view = NullFireEnergyHudViewAdapter.Instance;
            }
        }

        public override void SetView(ViewAdapterBase view)
        {
            _view = view as FireEnergyHudViewAdapterBase;
            // A view of any other adapter type casts to null and is replaced by the null adapter,
            // which logs an error on each call.
            if (_view == null)
            {
                Debug.LogError("FireEnergyHUDPresenter:: No view component assigned!");
                _view = NullFireEnergyHudViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            _player = player;

            _player.GameInput.FireLighter.ToggleFiring += FireLighter_ToggleFiring;
            _player.GameInput.FireLighter.EnergyPercentUpdated += FireLighter_EnergyUpdated;
        }

        private void FireLighter_EnergyUpdated(float energy)
        {
            _view.UpdateEnergy(energy);
        }

        private void FireLighter_ToggleFiring(bool firing)
        {
            _view.UpdateFiring(firing);
        }

        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.GameInput.FireLighter.ToggleFiring -= FireLighter_ToggleFiring;
                _player.GameInput.FireLighter.EnergyPercentUpdated -= FireLighter_EnergyUpdated;
            }
        }
    }
}
