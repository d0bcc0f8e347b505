/*
 * Plays the fuel still's sounds. Starting to boil begins two looping sounds at the still's
 * position, one with near and one with very near roll-off, and stopping ends both. A refill plays
 * a single far-reaching clip. The audio player is cached in Awake, so the public methods depend on
 * Awake having run.
 */
using UnityEngine;

namespace Prinelix
{
    public class FuelStillAudio : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        private AudioClip _boilingAudioClip = null;

        [SerializeField]
        private AudioClip _collectingAudioClip = null;

        [SerializeField]
        private AudioClip _refilledClip = null;

        private IAudioPlayer _audioPlayer = null;

        private AudioActorHandle _boilingAudioHandle;
        private AudioActorHandle _collectingAudioHandle;
        #endregion

        #region Methods
        private void Awake()
        {
            _audioPlayer = AudioManager.GetAudioPlayer();
        }

        private void OnDestroy()
        {
            _audioPlayer.Stop(_boilingAudioHandle);
            _audioPlayer.Stop(_collectingAudioHandle);
        }

        public void Still_StartedBoiling()
        {
            _boilingAudioHandle = _audioPlayer.Play3D(_boilingAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Persistent);
            // Both loops are given the position at this moment, not the transform.
            _collectingAudioHandle = _audioPlayer.Play3D(_collectingAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.VeryNear, AudioPlayMode.Persistent);
        }

        public void Still_StoppedBoiling()
        {
            _audioPlayer.Stop(_boilingAudioHandle);
            // Handles are reset to Empty after stopping, so a later Stop, such as the one in
            // OnDestroy, is given Empty rather than the old handle.
            _boilingAudioHandle = AudioActorHandle.Empty;

            _audioPlayer.Stop(_collectingAudioHandle);
            _collectingAudioHandle = AudioActorHandle.Empty;
        }

        public void Still_Refilled()
        {
            _audioPlayer.Play3D(_refilledClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Far, AudioPlayMode.Single);
        }
        #endregion
    }
}
