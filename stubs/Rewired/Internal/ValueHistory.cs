// Stand-in helper for Rewired (Rewired input library): remembers when a raw input value changed.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// The recent values of one input source. Rewired reads its devices once at the start of a
    /// frame, so a value set while <c>Time.frameCount</c> is N is seen from frame N + 1 on.
    /// </summary>
    internal sealed class ValueHistory
    {
        private readonly List<int> _frames = new List<int>();
        private readonly List<float> _values = new List<float>();

        public void Set(float value)
        {
            int frame = Time.frameCount;
            int last = _values.Count - 1;
            if (last >= 0 && _frames[last] == frame)
            {
                // Only the last value set before the next read counts.
                _values[last] = value;
            }
            else if (last < 0 || _values[last] != value)
            {
                _frames.Add(frame);
                _values.Add(value);
            }

            // Entries older than what frames current - 1 and later can see are dropped.
            while (_frames.Count > 2 && _frames[1] < frame - 1)
            {
                _frames.RemoveAt(0);
                _values.RemoveAt(0);
            }
        }

        /// <summary>The value that frame <paramref name="frame"/> sees.</summary>
        public float ValueAt(int frame)
        {
            for (int i = _frames.Count - 1; i >= 0; i--)
            {
                if (_frames[i] < frame)
                {
                    return _values[i];
                }
            }
            return 0f;
        }
    }
}
