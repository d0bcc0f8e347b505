// Stand-in for UnityEngine.AnimationState (Unity engine): one clip's playback in a legacy Animation; time advances with game time.
namespace UnityEngine
{
    /// <summary>
    /// Playback of one clip in an <see cref="Animation"/>. While enabled its time advances by
    /// <c>Time.time</c> × speed (worked out when read) and wraps by its wrap mode.
    /// </summary>
    public class AnimationState
    {
        private readonly Animation _owner;
        private bool _enabled;
        private float _time;
        private float _speed = 1f;
        private float _sampledAt;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            _owner = owner;
            this.clip = clip;
            this.name = name;
            _sampledAt = Time.time;
        }

        /// <summary>The clip played.</summary>
        public AnimationClip clip { get; }

        /// <summary>The state's name.</summary>
        public string name { get; }

        /// <summary>Layer; Play and CrossFade stop the other states of the same layer.</summary>
        public int layer { get; set; }

        /// <summary>Wrap mode; Default uses the Animation's.</summary>
        public WrapMode wrapMode { get; set; } = WrapMode.Default;

        /// <summary>Length of the clip in seconds.</summary>
        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        /// <summary>Whether the state is playing.</summary>
        public bool enabled
        {
            get
            {
                Advance();
                return _enabled;
            }
            set
            {
                Advance();
                _enabled = value;
            }
        }

        /// <summary>Playback speed (negative plays backwards).</summary>
        public float speed
        {
            get { return _speed; }
            set
            {
                Advance();
                _speed = value;
            }
        }

        /// <summary>Current time in seconds.</summary>
        public float time
        {
            get
            {
                Advance();
                return _time;
            }
            set
            {
                Advance();
                _time = value;
            }
        }

        /// <summary>Current time in clip lengths (0 when the clip has no length).</summary>
        public float normalizedTime
        {
            get
            {
                float l = length;
                return l > 0f ? time / l : 0f;
            }
            set
            {
                time = value * length;
            }
        }

        /// <summary>A state reads as true when it exists, as Unity's TrackedReference does.</summary>
        public static implicit operator bool(AnimationState state)
        {
            return state != null;
        }

        /// <summary>A copy of this state belonging to another Animation (for Instantiate copies).</summary>
        internal AnimationState CopyFor(Animation owner)
        {
            Advance();
            AnimationState copy = new AnimationState(owner, clip, name);
            copy.layer = layer;
            copy.wrapMode = wrapMode;
            copy._enabled = _enabled;
            copy._time = _time;
            copy._speed = _speed;
            return copy;
        }

        /// <summary>Starts the state from where it is.</summary>
        internal void Start()
        {
            Advance();
            _enabled = true;
        }

        /// <summary>Stops the state and rewinds it.</summary>
        internal void StopAndRewind()
        {
            Advance();
            _enabled = false;
            _time = 0f;
        }

        private WrapMode EffectiveWrapMode()
        {
            return wrapMode != WrapMode.Default ? wrapMode : _owner.wrapMode;
        }

        /// <summary>Moves time on by the game time passed since last read, applying the wrap mode.</summary>
        private void Advance()
        {
            float now = Time.time;
            float dt = now - _sampledAt;
            _sampledAt = now;
            if (!_enabled || dt <= 0f)
            {
                return;
            }
            _time += dt * _speed;
            float l = length;
            switch (EffectiveWrapMode())
            {
                case WrapMode.Loop:
                    if (l > 0f)
                    {
                        _time = Mathf.Repeat(_time, l);
                    }
                    break;
                case WrapMode.PingPong:
                    if (l > 0f)
                    {
                        _time = Mathf.PingPong(_time, l);
                    }
                    break;
                case WrapMode.ClampForever:
                    _time = Mathf.Clamp(_time, 0f, l);
                    break;
                default:
                    if (_time >= l || _time < 0f)
                    {
                        _enabled = false;
                        _time = 0f;
                    }
                    break;
            }
        }
    }
}
