// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine): the listener list shared by all UnityEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Holds the runtime listeners of an event; no persistent (inspector) listeners exist here.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> _listeners;

        internal void AddDelegate(Delegate listener)
        {
            if (listener == null)
            {
                return;
            }
            if (_listeners == null)
            {
                _listeners = new List<Delegate>();
            }
            _listeners.Add(listener);
        }

        internal void RemoveDelegate(Delegate listener)
        {
            if (_listeners == null || listener == null)
            {
                return;
            }
            for (int i = _listeners.Count - 1; i >= 0; i--)
            {
                if (_listeners[i].Equals(listener))
                {
                    _listeners.RemoveAt(i);
                }
            }
        }

        internal Delegate[] Snapshot()
        {
            return _listeners == null ? Array.Empty<Delegate>() : _listeners.ToArray();
        }

        /// <summary>Removes the listeners added from code.</summary>
        public void RemoveAllListeners()
        {
            if (_listeners != null)
            {
                _listeners.Clear();
            }
        }

    }
}
