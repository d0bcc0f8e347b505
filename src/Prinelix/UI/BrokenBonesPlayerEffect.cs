/*
 * Plays a gendered pain sound whenever the player's statistics apply an effect named BROKEN_BONES;
 * the handler is subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class BrokenBonesPlayerEffect : MonoBehaviour
    {
        [SerializeField]
        private Player _player;

        [SerializeField]
        private AudioClip[] _clips;

        [SerializeField]
        private AudioClip[] _clipsFemale;

        private void Start()
        {
            _player.Statistics.PlayerEffectApplied += PlayerStatistics_PlayerEffectApplied;
        }

        private void OnDestroy()
        {
            // The unsubscribe is skipped when statistics are already gone.
            if (_player.Statistics != null)
            {
                _player.Statistics.PlayerEffectApplied -= PlayerStatistics_PlayerEffectApplied;
            }
        }

        private void PlayerStatistics_PlayerEffectApplied(PlayerEffect effect)
        {
            // Other effects are ignored; the name must match exactly, including case.
            if (effect.Name == "BROKEN_BONES")
            {
                AudioManager.GetAudioPlayer().Play3D(_player.Gender == PlayerGender.Male ? _clips : _clipsFemale, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
            }
        }
    }
}
