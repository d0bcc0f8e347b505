// Stand-in for UnityEngine.AudioSource (Unity engine): playback state over the clip's length in unscaled game time; no sound output.
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// An audio source. Nothing is heard; <see cref="isPlaying"/> is true from Play (or a one-shot)
    /// until Stop, Pause, or until the clip's length (divided by the pitch) has passed, unless looping.
    /// Time is <c>Time.unscaledTime</c>, as Unity's audio clock does not follow Time.timeScale.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;
        private float _startTime;
        private float _pausedElapsed;
        private float _oneShotEnd = float.NegativeInfinity;

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip { get; set; }

        /// <summary>Volume 0..1.</summary>
        public float volume { get; set; } = 1f;

        /// <summary>Pitch; playback runs this many times as fast.</summary>
        public float pitch { get; set; } = 1f;

        /// <summary>Whether Play repeats the clip until stopped.</summary>
        public bool loop { get; set; }

        /// <summary>Priority 0 (highest) .. 256 (kept).</summary>
        public int priority { get; set; } = 128;

        /// <summary>Doppler scale (kept).</summary>
        public float dopplerLevel { get; set; } = 1f;

        /// <summary>0 = 2D, 1 = 3D (kept).</summary>
        public float spatialBlend { get; set; }

        /// <summary>Spread angle in degrees (kept).</summary>
        public float spread { get; set; }

        /// <summary>Stereo pan -1..1 (kept).</summary>
        public float panStereo { get; set; }

        /// <summary>The mixer group the output goes to (kept).</summary>
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>Whether the clip or a one-shot is playing now.</summary>
        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                if (now < _oneShotEnd)
                {
                    return true;
                }
                if (!_playing || _paused)
                {
                    return false;
                }
                if (clip == null)
                {
                    return false;
                }
                if (loop)
                {
                    return true;
                }
                return now - _startTime <= clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-6f);
            }
        }

        /// <summary>Plays the clip from the start (if the source is active and enabled and has a clip).</summary>
        public void Play()
        {
            if (!isActiveAndEnabled || clip == null)
            {
                return;
            }
            _playing = true;
            _paused = false;
            _startTime = Time.unscaledTime;
        }

        /// <summary>Plays a clip once alongside whatever is playing; it ends after its length.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>Plays a clip once at a volume scale.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            float end = Time.unscaledTime + clip.length / Mathf.Max(Mathf.Abs(pitch), 1e-6f);
            if (end > _oneShotEnd)
            {
                _oneShotEnd = end;
            }
        }

        /// <summary>Stops playback and one-shots.</summary>
        public void Stop()
        {
            _playing = false;
            _paused = false;
            _oneShotEnd = float.NegativeInfinity;
        }

        /// <summary>Pauses playback; UnPause resumes from the same point.</summary>
        public void Pause()
        {
            if (_playing && !_paused)
            {
                _paused = true;
                _pausedElapsed = Time.unscaledTime - _startTime;
            }
        }

        /// <summary>Resumes paused playback.</summary>
        public void UnPause()
        {
            if (_playing && _paused)
            {
                _paused = false;
                _startTime = Time.unscaledTime - _pausedElapsed;
            }
        }
    }
}
