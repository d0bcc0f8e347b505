/*
 * Shows or hides an arm renderer while a chosen player effect is active: subclasses decide which
 * effect matches, and this base sets _view.enabled on the apply and remove events of the player's
 * Statistics. SetPlayer must run before Start, since Start subscribes only when statistics are
 * already set; OnDestroy unsubscribes.
 */
using UnityEngine;
using Prinelix;

namespace Prinelix
{
    public abstract class ArmEffectBase : MonoBehaviour
    {
        [SerializeField]
        Renderer _view;

        Statistics _statistics;
        bool _active;

        protected abstract bool CheckPlayerEffect(PlayerEffect effect);

        public void SetPlayer(IPlayer player)
        {
            _statistics = player.Statistics;
        }

        private void Start()
        {
            if (_statistics != null)
            {
                _statistics.PlayerEffectApplied += PlayerStatistics_EffectApplied;
                _statistics.PlayerEffectRemoved += PlayerStatistics_EffectRemoved;
            }
        }

        private void OnDestroy()
        {
            if (_statistics != null)
            {
                _statistics.PlayerEffectApplied -= PlayerStatistics_EffectApplied;
                _statistics.PlayerEffectRemoved -= PlayerStatistics_EffectRemoved;
            }
        }

        void PlayerStatistics_EffectApplied(PlayerEffect effect)
        {
            if (CheckPlayerEffect(effect))
            {
                _active = true;
                SetRenderer(_active);
            }
        }

        void PlayerStatistics_EffectRemoved(PlayerEffect effect)
        {
            if (CheckPlayerEffect(effect))
            {
                _active = false;
                SetRenderer(_active);
            }
        }

        /// <summary>
        /// Toggles the renderer's whole GameObject, separately from the enabled flag that effect
        /// events control.
        /// </summary>
        public void SetActive(bool enabled)
        {
            _view.gameObject.SetActive(enabled);
        }

        /// <summary>
        /// The renderer ends up enabled only when enabled is requested and _active is also true.
        /// </summary>
        void SetRenderer(bool enabled)
        {
            _view.enabled = enabled;
            if (enabled)
            {
                if (!_active)
                {
                    _view.enabled = false;
                }
            }
        }
    }
}
