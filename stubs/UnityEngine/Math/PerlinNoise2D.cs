// Stand-in helper for UnityEngine.Mathf.PerlinNoise (Unity engine): a 2D gradient noise written for the stand-in.
using System;

namespace UnityEngine
{
    /// <summary>2D gradient (Perlin) noise over a fixed shuffled lattice; values in 0..1.</summary>
    internal static class PerlinNoise2D
    {
        /// <summary>
        /// The noise is fixed by this lattice, so it repeats from run to run but does not match
        /// Unity's Mathf.PerlinNoise.
        /// </summary>
        private static readonly int[] _perm = BuildPermutation();

        private static readonly float[] _gradX = { 1f, -1f, 1f, -1f, 1f, -1f, 0f, 0f };
        private static readonly float[] _gradY = { 1f, 1f, -1f, -1f, 0f, 0f, 1f, -1f };

        private static int[] BuildPermutation()
        {
            // Fixed shuffle (Fisher-Yates driven by a small LCG) so the noise is the same every run.
            int[] p = new int[256];
            for (int i = 0; i < 256; i++)
            {
                p[i] = i;
            }
            uint s = 0x9E3779B9u;
            for (int i = 255; i > 0; i--)
            {
                s = s * 1664525u + 1013904223u;
                int j = (int)((s >> 8) % (uint)(i + 1));
                int tmp = p[i];
                p[i] = p[j];
                p[j] = tmp;
            }
            int[] perm = new int[512];
            for (int i = 0; i < 512; i++)
            {
                perm[i] = p[i & 255];
            }
            return perm;
        }

        private static float Fade(float t)
        {
            return t * t * t * (t * (t * 6f - 15f) + 10f);
        }

        private static float Dot(int hash, float x, float y)
        {
            int g = hash & 7;
            return _gradX[g] * x + _gradY[g] * y;
        }

        public static float Sample(float x, float y)
        {
            float fx = MathF.Floor(x);
            float fy = MathF.Floor(y);
            int xi = (int)((long)fx & 255);
            int yi = (int)((long)fy & 255);
            float xf = x - fx;
            float yf = y - fy;
            float u = Fade(xf);
            float v = Fade(yf);

            int aa = _perm[_perm[xi] + yi];
            int ab = _perm[_perm[xi] + yi + 1];
            int ba = _perm[_perm[xi + 1] + yi];
            int bb = _perm[_perm[xi + 1] + yi + 1];

            float x1 = Dot(aa, xf, yf) + (Dot(ba, xf - 1f, yf) - Dot(aa, xf, yf)) * u;
            float x2 = Dot(ab, xf, yf - 1f) + (Dot(bb, xf - 1f, yf - 1f) - Dot(ab, xf, yf - 1f)) * u;
            float n = x1 + (x2 - x1) * v;
            float r = (n + 1f) * 0.5f;
            // Clamped to 0..1 here; Unity's result may fall slightly outside that range.
            return r < 0f ? 0f : (r > 1f ? 1f : r);
        }
    }
}
