/*
 * Plays a vomit particle effect and a gender-specific sound whenever the player's statistics raise
 * Vomited. The particle object is moved under the camera rig at its local origin so it follows the
 * view. Each event kills any running sequence before starting a new one, so an earlier sequence's
 * wait cannot stop a later playback. The sequence restarts the particles and their children from
 * time 0, waits vomitTime seconds, then stops them.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
    public class VomitPlayerEffect : MonoBehaviour
    {
        [SerializeField] private ParticleSystem _view;
        [SerializeField] private Player _player;
        [SerializeField] private AudioClip[] _clips;
        [SerializeField] private AudioClip[] _clipsFemale;

        private CoroutineHandle _sequence;

        private void Start()
        {
            _player.Statistics.Vomited += PlayerStatistics_Vomited;
            _view.transform.parent = _player.Character.CameraRigTransform;
            _view.transform.localPosition = Vector3.zero;
        }

        private void OnDestroy()
        {
            if (_player.Statistics != null)
            {
                _player.Statistics.Vomited -= PlayerStatistics_Vomited;
            }
        }

        private void PlayerStatistics_Vomited(float vomitTime)
        {
            Timing.KillCoroutines(_sequence);
            _sequence = Timing.RunCoroutine(Vomit_Sequence(vomitTime));
        }

        private IEnumerator<float> Vomit_Sequence(float vomitTime)
        {
            AudioManager.GetAudioPlayer().Play3D(_player.Gender == PlayerGender.Male ? _clips : _clipsFemale, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
            _view.time = 0;
            _view.Play(true);
            yield return Timing.WaitForSeconds(vomitTime);
            _view.Stop();
        }
    }
}
