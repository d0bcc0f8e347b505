/*
 * Plays a hurt sound whenever the player's statistics report damage, picking one of four clip sets
 * from whether the player is underwater and the player's gender.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class DamagePlayerEffect : MonoBehaviour
    {
        [SerializeField]
        private Player _player;

        [SerializeField]
        private AudioClip[] _aboveWaterClips;

        [SerializeField]
        private AudioClip[] _underWaterClips;

        [SerializeField]
        private AudioClip[] _aboveWaterClipsFemale;

        [SerializeField]
        private AudioClip[] _underWaterClipsFemale;

        private void Start()
        {
            _player.Statistics.Damaged += PlayerStatistics_Damaged;
        }

        private void OnDestroy()
        {
            // Skipped when statistics are already gone.
            if (_player.Statistics != null)
            {
                _player.Statistics.Damaged -= PlayerStatistics_Damaged;
            }
        }

        private void PlayerStatistics_Damaged()
        {
            // The underwater check is made at the moment of damage, so the same hit sounds
            // different above and below the surface.
            AudioClip[] clips = _player.Movement.IsUnderwater ? (_player.Gender == PlayerGender.Male ? _underWaterClips : _underWaterClipsFemale) : (_player.Gender == PlayerGender.Male ? _aboveWaterClips : _aboveWaterClipsFemale);
            AudioManager.GetAudioPlayer().Play3D(clips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }
    }
}
