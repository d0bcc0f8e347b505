// Stand-in for UnityEngine.Gradient, GradientColorKey, GradientAlphaKey (Unity engine): color ramp, linear between keys.
using System;

namespace UnityEngine
{
    /// <summary>Color key of a Gradient (time in 0..1).</summary>
    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    /// <summary>Alpha key of a Gradient (time in 0..1).</summary>
    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>Color ramp: RGB from color keys and alpha from alpha keys, each linear between keys.
    /// A new Gradient is white to white, opaque, as in Unity.</summary>
    [Serializable]
    public class Gradient
    {
        private GradientColorKey[] _colorKeys =
        {
            new GradientColorKey(Color.white, 0f),
            new GradientColorKey(Color.white, 1f),
        };

        private GradientAlphaKey[] _alphaKeys =
        {
            new GradientAlphaKey(1f, 0f),
            new GradientAlphaKey(1f, 1f),
        };

        /// <summary>
        /// No member here can change the keys, so Evaluate always yields opaque white in this stub.
        /// In Unity it follows keys set through SetKeys, colorKeys or alphaKeys.
        /// </summary>
        public Color Evaluate(float time)
        {
            Color c = EvaluateColor(time);
            c.a = EvaluateAlpha(time);
            return c;
        }

        private Color EvaluateColor(float time)
        {
            GradientColorKey[] k = _colorKeys;
            if (k.Length == 0)
            {
                return Color.white;
            }
            if (time <= k[0].time)
            {
                return k[0].color;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    float t = span > 0f ? (time - k[i - 1].time) / span : 1f;
                    return Color.LerpUnclamped(k[i - 1].color, k[i].color, t);
                }
            }
            return k[k.Length - 1].color;
        }

        private float EvaluateAlpha(float time)
        {
            GradientAlphaKey[] k = _alphaKeys;
            if (k.Length == 0)
            {
                return 1f;
            }
            if (time <= k[0].time)
            {
                return k[0].alpha;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    float t = span > 0f ? (time - k[i - 1].time) / span : 1f;
                    return k[i - 1].alpha + (k[i].alpha - k[i - 1].alpha) * t;
                }
            }
            return k[k.Length - 1].alpha;
        }

        private static GradientColorKey[] SortColors(GradientColorKey[] keys)
        {
            GradientColorKey[] copy = keys == null ? new GradientColorKey[0] : (GradientColorKey[])keys.Clone();
            Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
            return copy;
        }

        private static GradientAlphaKey[] SortAlphas(GradientAlphaKey[] keys)
        {
            GradientAlphaKey[] copy = keys == null ? new GradientAlphaKey[0] : (GradientAlphaKey[])keys.Clone();
            Array.Sort(copy, (a, b) => a.time.CompareTo(b.time));
            return copy;
        }
    }
}
