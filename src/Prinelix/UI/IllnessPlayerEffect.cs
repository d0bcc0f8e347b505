/*
 * Makes the player cough at random intervals while the ILLNESS effect is active, using a coroutine
 * that runs once per frame. Applying the effect kills any running sequence before starting a new
 * one, so repeated applications never stack, and removing it kills the sequence.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
    public class IllnessPlayerEffect : MonoBehaviour
    {
        [SerializeField]
        private Player _player;

        [SerializeField]
        private AudioClip[] _coughingClips;

        [SerializeField]
        private AudioClip[] _coughingClipsFemale;

        private CoroutineHandle _sequence;

        private void Start()
        {
            _player.Statistics.PlayerEffectApplied += PlayerStatistics_PlayerEffectApplied;
            _player.Statistics.PlayerEffectRemoved += PlayerStatistics_PlayerEffectRemoved;
        }

        private void OnDestroy()
        {
            if (_player.Statistics != null)
            {
                _player.Statistics.PlayerEffectApplied -= PlayerStatistics_PlayerEffectApplied;
                _player.Statistics.PlayerEffectRemoved -= PlayerStatistics_PlayerEffectRemoved;
            }
        }

        private void PlayerStatistics_PlayerEffectApplied(PlayerEffect effect)
        {
            if (effect.Name == "ILLNESS")
            {
                Timing.KillCoroutines(_sequence);
                _sequence = Timing.RunCoroutine(Illness_Sequence());
            }
        }

        private void PlayerStatistics_PlayerEffectRemoved(PlayerEffect effect)
        {
            if (effect.Name == "ILLNESS")
            {
                Timing.KillCoroutines(_sequence);
            }
        }

        private IEnumerator<float> Illness_Sequence()
        {
            // Starting at zero makes the first cough play on the first frame unless the player is
            // underwater.
            float coughTimer = 0f;
            float lastCough = 0f;

            while (true)
            {
                // Time keeps accumulating underwater, so a cough that came due while submerged
                // plays as soon as the player surfaces.
                lastCough += Time.deltaTime;
                //Cough timer
                if (lastCough >= coughTimer && !_player.Movement.IsUnderwater)
                {
                    AudioManager.GetAudioPlayer().Play3D(_player.Gender == PlayerGender.Male ? _coughingClips : _coughingClipsFemale, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);

                    lastCough = 0f;
                    // Integer Random.Range excludes its maximum, so the next cough comes 60 to 299
                    // seconds later.
                    coughTimer = Random.Range(60, 300);
                }
                yield return 0f;
            }
        }
    }
}
