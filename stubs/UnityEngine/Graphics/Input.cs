// Stand-in for UnityEngine.Input (Unity engine): no input device; keys, buttons and the mouse position are set by the stand-in-only setters.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Legacy input. There is no device: a test or host sets keys, buttons and the mouse position with
    /// <see cref="SetKey"/>, <see cref="SetButton"/> and <see cref="SetMousePosition"/>. A change made
    /// during frame N is seen as "down"/"up" during frame N + 1 (by <see cref="Time.frameCount"/>).
    /// </summary>
    public static class Input
    {
        private sealed class State
        {
            public bool Held;
            public int ChangedFrame = -1;
        }

        private static readonly Dictionary<KeyCode, State> _keys = new Dictionary<KeyCode, State>();
        private static readonly Dictionary<string, State> _buttons = new Dictionary<string, State>();
        private static Vector3 _mousePosition;

        /// <summary>The mouse position in pixels, as last set.</summary>
        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        /// <summary>Whether any key or button is held.</summary>
        public static bool anyKey
        {
            get
            {
                foreach (State state in _keys.Values)
                {
                    if (state.Held)
                    {
                        return true;
                    }
                }

                foreach (State state in _buttons.Values)
                {
                    if (state.Held)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>Whether the key is held.</summary>
        public static bool GetKey(KeyCode key)
        {
            State state;
            return _keys.TryGetValue(key, out state) && state.Held;
        }

        /// <summary>Whether the key went down this frame.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            State state;
            return _keys.TryGetValue(key, out state) && state.Held && state.ChangedFrame == Time.frameCount;
        }

        /// <summary>Whether the named virtual button went down this frame.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            State state;
            return _buttons.TryGetValue(buttonName, out state) && state.Held && state.ChangedFrame == Time.frameCount;
        }

        /// <summary>Stand-in only: presses (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            Set(_keys, key, held);
        }

        /// <summary>Stand-in only: presses (true) or releases (false) a named virtual button.</summary>
        public static void SetButton(string buttonName, bool held)
        {
            Set(_buttons, buttonName, held);
        }

        /// <summary>Stand-in only: releases everything and puts the mouse at the origin.</summary>
        internal static void Reset()
        {
            _keys.Clear();
            _buttons.Clear();
            _mousePosition = Vector3.zero;
        }

        private static void Set<T>(Dictionary<T, State> states, T id, bool held)
        {
            State state;
            if (!states.TryGetValue(id, out state))
            {
                state = new State();
                states[id] = state;
            }

            if (state.Held != held)
            {
                state.Held = held;
                state.ChangedFrame = Time.frameCount + 1;
            }
        }
    }
}
