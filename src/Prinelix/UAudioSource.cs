/*
 * Adapts a Unity AudioSource to IAudioSource. Most properties pass straight through to the wrapped
 * source. Volume is split into two factors that are multiplied together, and pause state is
 * tracked here because Unity reports a paused source as not playing.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Prinelix
{
    public class UAudioSource : IAudioSource
    {
        #region Fields
        private readonly AudioSource _audioSource;

        /// <summary>
        /// Set by Pause and cleared by Play, Unpause and Stop.
        /// </summary>
        private bool _isPaused = false;

        /// <summary>
        /// The effective volume is _level * _volume, both starting at 1; the wrapped source's own
        /// volume stays as it was until Volume or Level is first set.
        /// </summary>
        private float _volume = 1.0f;
        private float _level = 1.0f;
        #endregion

        #region Constructors
        public UAudioSource(AudioSource audioSource)
        {
            _audioSource = audioSource;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The wrapped source's transform, exposed in the same lowercase form as on
        /// NullAudioSource.
        /// </summary>
        public Transform transform { get { return _audioSource.transform; } }
        #endregion

        #region Properties_impl_IAudioSource
        public AudioClip Clip
        {
            get
            {
                return _audioSource.clip;
            }

            set
            {
                _audioSource.clip = value;
            }
        }

        public float Volume
        {
            get
            {
                return _volume;
            }

            set
            {
                _volume = value;
                // Recomputed from both factors: Level 0.5 and Volume 0.8 give a source volume of
                // 0.4, and the getter returns 0.8, not the product.
                _audioSource.volume = _level * _volume;
            }
        }

        public float Level
        {
            get 
            {
                return _level;
            }

            set
            {
                _level = value;
                // Same product as Volume, so either factor can change without losing the other.
                _audioSource.volume = _level * _volume;
            }
        }

        public float Pitch 
        {
            get
            {
                return _audioSource.pitch;
            }

            set
            {
                _audioSource.pitch = value;
            }
        }

        public float DopplerLevel
        {
            get
            {
                return _audioSource.dopplerLevel;
            }

            set
            {
                _audioSource.dopplerLevel = value;
            }
        }

        public float SpatialBlend
        {
            get
            {
                return _audioSource.spatialBlend;
            }

            set 
            {
                _audioSource.spatialBlend = value;
            }
        }

        public float Spread 
        {
            get
            {
                return _audioSource.spread;
            }

            set
            {
                _audioSource.spread = value;
            }
        }

        public float Pan
        {
            get
            {
                return _audioSource.panStereo;
            }

            set
            {
                _audioSource.panStereo = value;
            }
        }

        public int Priority
        {
            get
            {
                return _audioSource.priority;
            }

            set
            {
                _audioSource.priority = value;
            }
        }

        public bool Loop
        {
            get
            {
                return _audioSource.loop;
            }

            set
            {
                _audioSource.loop = value;
            }
        }

        /// <summary>
        /// Counts a paused source as playing, so a caller checking whether the source is in use
        /// still sees it as taken while paused.
        /// </summary>
        public bool IsPlaying { get { return _audioSource.isPlaying || _isPaused; } }
        public bool IsPaused { get { return _isPaused; } }

        /// <summary>
        /// Stored only; it is never applied to the wrapped AudioSource.
        /// </summary>
        public AudioRollOff RollOff { get; set; }

        public AudioMixerGroup OutputAudioMixerGroup 
        {
            get
            {
                return _audioSource.outputAudioMixerGroup;
            }

            set
            {
                _audioSource.outputAudioMixerGroup = value;
            }
        }
        #endregion

        #region Methods_impl_IAudioSource

        /// <summary>
        /// Each playback control updates the pause flag after calling Unity, keeping IsPlaying and
        /// IsPaused consistent with the last call.
        /// </summary>
        public void Play()
        {
            _audioSource.Play();
            _isPaused = false;
        }

        public void Pause()
        {
            _audioSource.Pause();
            _isPaused = true;
        }

        public void Unpause()
        {
            _audioSource.UnPause();
            _isPaused = false;
        }

        public void Stop()
        {
            _audioSource.Stop();
            _isPaused = false;
        }
        #endregion
    }
}
