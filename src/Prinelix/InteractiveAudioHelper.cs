/*
 * Plays one-shot FX clips for interactions: single clips in 2D or at the object, or one clip from
 * a configured range at the event's position, picked either in order or at random.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace Prinelix
{
    public class InteractiveAudioHelper : MonoBehaviour
    {
        #region Fields
        [Space]
        [SerializeField]
        private ClipSelectionMode _clipSelectionMode;

        [Header("DEFAULT AUDIO CLIP RANGE")]

        [FormerlySerializedAs("_emptyClip")]
        [SerializeField]
        private AudioClip[] _audioClips = null;

        /// <summary>
        /// Next index for in-order selection; it persists across calls and wraps to 0.
        /// </summary>
        private int _i = 0;
        #endregion

        #region Properties
        protected ClipSelectionMode ClipSelectionMode { get { return _clipSelectionMode; } }
        protected AudioClip[] AudioClips { get { return _audioClips; } }
        #endregion

        #region Methods
        public void PlaySingle2D(AudioClip clip)
        {
            AudioManager.GetAudioPlayer().Play2D(clip, AudioMixerChannel.FX, AudioPlayMode.Single);
        }

        public void PlaySingle3D(AudioClip clip)
        {
            AudioManager.GetAudioPlayer().Play3D(clip, transform.position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }

        public virtual void PlayRange(IBase sender, IBaseActionEventData data)
        {
            if (_audioClips == null || _audioClips.Length == 0)
            {
                return;
            }

            AudioClip clip;
            // In order with three clips, calls play 0, 1, 2, then 0 again, as _i wraps once it
            // reaches Length. Random mode uses Random.Range's exclusive upper bound, so every
            // index can be reached.
            if (_clipSelectionMode == ClipSelectionMode.InOrder)
            {
                clip = _audioClips[_i++];
                if (_i >= _audioClips.Length)
                {
                    _i = 0;
                }
            }
            else
            {
                clip = _audioClips[UnityEngine.Random.Range(0, _audioClips.Length)];
            }

            // Played at the event's position, not at this object's.
            AudioManager.GetAudioPlayer().Play3D(clip, data.Position, AudioMixerChannel.FX, AudioRollOffDistance.Near, AudioPlayMode.Single);
        }
        #endregion
    }
}
