// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): keyed curve evaluated linearly between keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One key of an AnimationCurve.</summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Curve of keys sorted by time; Evaluate is linear between keys and clamps outside them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return _keys.ToArray(); }
            set
            {
                _keys.Clear();
                if (value != null)
                {
                    _keys.AddRange(value);
                }
                _keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        /// <summary>Inserts the key in time order; returns its index, or -1 if a key already has that time.</summary>
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < _keys.Count && _keys[i].time < key.time)
            {
                i++;
            }
            if (i < _keys.Count && _keys[i].time == key.time)
            {
                return -1;
            }
            _keys.Insert(i, key);
            return i;
        }

        public float Evaluate(float time)
        {
            int n = _keys.Count;
            if (n == 0)
            {
                return 0f;
            }
            if (n == 1 || time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            if (time >= _keys[n - 1].time)
            {
                return _keys[n - 1].value;
            }
            for (int i = 1; i < n; i++)
            {
                Keyframe b = _keys[i];
                if (time <= b.time)
                {
                    Keyframe a = _keys[i - 1];
                    float span = b.time - a.time;
                    float t = span > 0f ? (time - a.time) / span : 1f;
                    return a.value + (b.value - a.value) * t;
                }
            }
            return _keys[n - 1].value;
        }
    }
}
