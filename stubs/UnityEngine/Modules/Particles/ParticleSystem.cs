// Stand-in for UnityEngine.ParticleSystem (Unity engine): play state, time and module values kept; no particles are simulated.
namespace UnityEngine
{
    /// <summary>
    /// A particle system. Play/Stop/Pause set its state (on its child systems too when asked); its
    /// time advances with game time while playing and by Simulate. The module structs write through
    /// to the system, as in Unity (<c>var em = ps.emission; em.rateOverTime = 5;</c>).
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool _playing;
        private bool _paused;
        private float _time;
        private float _sampledAt;
        private MinMaxCurve _rateOverTime = new MinMaxCurve(10f);
        private MinMaxCurve _rateOverDistance = new MinMaxCurve(0f);
        private bool _emissionEnabled = true;

        /// <summary>Whether the system is playing (not paused, not stopped).</summary>
        public bool isPlaying
        {
            get { return _playing && !_paused; }
        }

        /// <summary>Whether the system is stopped (no particles are left, as none are simulated).</summary>
        public bool isStopped
        {
            get { return !_playing && !_paused; }
        }

        /// <summary>Playback time in seconds.</summary>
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

        /// <summary>The emission module (writes through to this system).</summary>
        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>Starts playing, with the child systems unless told otherwise.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem system in Targets(withChildren))
            {
                system.Advance();
                system._playing = true;
                system._paused = false;
            }
        }

        /// <summary>Stops playing and rewinds the time.</summary>
        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in Targets(withChildren))
            {
                system.Advance();
                system._playing = false;
                system._paused = false;
                system._time = 0f;
            }
        }

        /// <summary>Moves time on by <paramref name="t"/> seconds (from 0 when restarting), leaving it paused as Unity does.</summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem system in Targets(withChildren))
            {
                system.Advance();
                if (restart)
                {
                    system._time = 0f;
                }
                system._time += t;
                system._playing = true;
                system._paused = true;
            }
        }

        private ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        }

        private void Advance()
        {
            float now = Time.time;
            if (_playing && !_paused && now > _sampledAt)
            {
                _time += now - _sampledAt;
            }
            _sampledAt = now;
        }

        /// <summary>The emission settings of a system; a view that writes through to it.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            /// <summary>Particles emitted per second.</summary>
            public MinMaxCurve rateOverTime
            {
                get { return _system._rateOverTime; }
                set { _system._rateOverTime = value; }
            }

            /// <summary>Particles emitted per unit moved.</summary>
            public MinMaxCurve rateOverDistance
            {
                get { return _system._rateOverDistance; }
                set { _system._rateOverDistance = value; }
            }
        }

        /// <summary>A value that is a constant, two constants, or curves (constants kept here).</summary>
        public struct MinMaxCurve
        {
            private float _constantMin;
            private float _constantMax;

            /// <summary>A constant value.</summary>
            public MinMaxCurve(float constant)
            {
                _constantMin = 0f;
                _constantMax = constant;
            }

            /// <summary>Upper constant (the constant, in constant mode).</summary>
            public float constantMax
            {
                get { return _constantMax; }
                set { _constantMax = value; }
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }
}
