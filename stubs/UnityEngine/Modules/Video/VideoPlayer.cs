// Stand-in for UnityEngine.Video.VideoPlayer (Unity engine): playback state over the clip's length in unscaled game time; no frames shown.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    /// <summary>
    /// A video player. Nothing is shown; Prepare makes it ready at once (there is nothing to decode),
    /// and <see cref="isPlaying"/> is true from Play until Stop or until the clip's length has passed
    /// (<c>Time.unscaledTime</c>, as video runs on the real clock).
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        private readonly Dictionary<ushort, bool> _audioTracks = new Dictionary<ushort, bool>();
        private readonly Dictionary<ushort, AudioSource> _targetAudioSources = new Dictionary<ushort, AudioSource>();
        private bool _playing;
        private float _startTime;
        private VideoClip _clip;

        /// <summary>The clip to play.</summary>
        public VideoClip clip
        {
            get { return _clip; }
            set
            {
                if (_clip != value)
                {
                    _playing = false;
                    isPrepared = false;
                }
                _clip = value;
            }
        }

        /// <summary>Where the sound goes (kept).</summary>
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;

        /// <summary>Whether the clip is ready to play.</summary>
        public bool isPrepared { get; private set; }

        /// <summary>Whether the clip is playing.</summary>
        public bool isPlaying
        {
            get
            {
                if (!_playing || _clip == null)
                {
                    return false;
                }
                return Time.unscaledTime - _startTime <= (float)_clip.length;
            }
        }

        /// <summary>Turns an audio track on or off (kept).</summary>
        public void EnableAudioTrack(ushort trackIndex, bool enabled)
        {
            _audioTracks[trackIndex] = enabled;
        }

        /// <summary>Sets the AudioSource an audio track plays through (kept).</summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source)
        {
            _targetAudioSources[trackIndex] = source;
        }

        /// <summary>Readies the clip; there is nothing to decode, so it is ready at once when there is a clip.</summary>
        public void Prepare()
        {
            isPrepared = _clip != null;
        }

        /// <summary>Starts playback from the start.</summary>
        public void Play()
        {
            if (_clip == null || !isActiveAndEnabled)
            {
                return;
            }
            isPrepared = true;
            _playing = true;
            _startTime = Time.unscaledTime;
        }

        /// <summary>Stops playback and releases the prepared clip.</summary>
        public void Stop()
        {
            _playing = false;
            isPrepared = false;
        }
    }
}
