// Stand-in for UnityEngine.Animation (Unity engine): legacy animation component; states by name, play/cross-fade/stop kept.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The legacy animation component: a set of named <see cref="AnimationState"/>s. Play and
    /// CrossFade start a state (a cross-fade has nothing to blend, so it switches at once) and stop
    /// the others of its layer; nothing is posed.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> _states = new List<AnimationState>();
        private int _statesOwnerId;

        /// <summary>Wrap mode for states that have none of their own.</summary>
        public WrapMode wrapMode { get; set; } = WrapMode.Default;

        /// <summary>The state of that name, or null.</summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in States())
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }

        /// <summary>Plays the named state; false when there is none.</summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            StopOthers(state, mode);
            state.Start();
            return true;
        }

        /// <summary>Fades to the named state: it starts and the others of its layer stop.</summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            Play(animation, mode);
        }

        /// <summary>Stops and rewinds every state.</summary>
        public void Stop()
        {
            foreach (AnimationState state in States())
            {
                state.StopAndRewind();
            }
        }

        /// <summary>The states.</summary>
        public IEnumerator GetEnumerator()
        {
            return States().GetEnumerator();
        }

        /// <summary>
        /// The states, owned by this component. An Instantiate copy first arrives holding the
        /// original's states; it gets its own copies of them here.
        /// </summary>
        private List<AnimationState> States()
        {
            int id = GetInstanceID();
            if (_statesOwnerId != id)
            {
                List<AnimationState> own = new List<AnimationState>(_states.Count);
                foreach (AnimationState state in _states)
                {
                    own.Add(state.CopyFor(this));
                }
                _states = own;
                _statesOwnerId = id;
            }
            return _states;
        }

        private void StopOthers(AnimationState played, PlayMode mode)
        {
            foreach (AnimationState state in States())
            {
                if (state != played && (mode == PlayMode.StopAll || state.layer == played.layer))
                {
                    state.StopAndRewind();
                }
            }
        }
    }
}
