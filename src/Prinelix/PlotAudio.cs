/*
 * Plays a one-shot sound at the plot's position when it is planted, watered or cleared. Planting
 * passes a whole clip array to the player, while the other two pass one clip each. The player is
 * cached in Awake, so the public methods need Awake to have run.
 */
using UnityEngine;

namespace Prinelix
{
    public class PlotAudio : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        private AudioClip[] _plantedAudioClips = null;

        [SerializeField]
        private AudioClip _wateredAudioClip = null;

        [SerializeField]
        private AudioClip _clearedAudioClip = null;

        private IAudioPlayer _audioPlayer = null;
        #endregion

        #region Methods
        private void Awake()
        {
            _audioPlayer = AudioManager.GetAudioPlayer();
        }

        public void Plot_Planted()
        {
            _audioPlayer.Play3D(_plantedAudioClips, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }

        public void Plot_Watered()
        {
            _audioPlayer.Play3D(_wateredAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }

        public void Plot_Cleared()
        {
            _audioPlayer.Play3D(_clearedAudioClip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }
        #endregion
    }
}
