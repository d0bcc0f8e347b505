/*
 * A do-nothing IAudioSource shared through one static instance. Its settable properties only store
 * values, its play controls do nothing, and its transform is the null transform's instance.
 */
using Prinelix.UI;
using UnityEngine;
using UnityEngine.Audio;

namespace Prinelix
{
    public sealed class NullAudioSource : IAudioSource
    {
        #region Properties
        /// <summary>
        /// Shared by all users, so a value set by one caller is seen by the next.
        /// </summary>
        public static NullAudioSource Instance { get; } = new NullAudioSource();
        public Transform transform { get { return NullTransform.Instance; } }
        #endregion

        #region Properties_impl_IAudioSource
        public AudioClip Clip { get; set; }

        public float Volume { get; set; }

        public float Level { get; set; }

        public float Pitch { get; set; }

        public float DopplerLevel { get; set; }

        public float SpatialBlend { get; set; }

        public float Spread { get; set; }

        public float Pan { get; set; }

        public int Priority { get; set; }

        public bool Loop { get; set; }

        /// <summary>
        /// Get-only with no initializer, so both always read false.
        /// </summary>
        public bool IsPlaying { get; }
        public bool IsPaused { get; }

        public AudioRollOff RollOff { get; set; }

        public AudioMixerGroup OutputAudioMixerGroup { get; set; }
        #endregion

        #region Methods_impl_IAudioSource
        /// <summary>
        /// Empty, so callers can drive this source exactly like a real one with no effect.
        /// </summary>
        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void Unpause()
        {
        }

        public void Stop()
        {
        }
        #endregion
    }
}
