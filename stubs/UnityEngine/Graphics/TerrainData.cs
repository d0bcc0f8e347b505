// Stand-in for UnityEngine.TerrainData (Unity engine): the heightmap (kept), its size, and heights/normals sampled from it with real interpolation.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A terrain's data: a square heightmap of normalised heights (0..1, indexed [z, x]) and the
    /// world size it spans. Heights and normals are interpolated from it.
    /// </summary>
    public sealed class TerrainData : Object
    {
        private float[,] _heights;
        private Vector3 _size = new Vector3(1000f, 600f, 1000f);

        /// <summary>A flat terrain of 33 x 33 samples spanning 1000 x 600 x 1000.</summary>
        public TerrainData()
        {
            _heights = new float[33, 33];
        }

        /// <summary>Samples per side (2^n + 1, 33..4097); setting it clears the heights.</summary>
        public int heightmapResolution
        {
            get { return _heights.GetLength(0); }
            set
            {
                // Unity keeps 2^n + 1 samples: the nearest power of two above one, within 33..4097.
                int clamped = Math.Max(33, Math.Min(4097, value));
                int n = clamped - 1;
                int lower = 1;
                while (lower * 2 <= n)
                {
                    lower *= 2;
                }

                int upper = lower == n ? lower : lower * 2;
                int resolution = (n - lower <= upper - n ? lower : upper) + 1;
                _heights = new float[resolution, resolution];
            }
        }

        /// <summary>The world size the heightmap spans (y = the height of a sample of 1).</summary>
        public Vector3 size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>A copy of a block of heights, indexed [z, x].</summary>
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            int resolution = heightmapResolution;
            if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > resolution || yBase + height > resolution)
            {
                throw new ArgumentException("Trying to access out-of-bounds terrain height information.");
            }

            float[,] result = new float[height, width];
            for (int z = 0; z < height; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    result[z, x] = _heights[yBase + z, xBase + x];
                }
            }

            return result;
        }

        /// <summary>Writes a block of heights, indexed [z, x], at the given sample offset.</summary>
        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            int resolution = heightmapResolution;
            int height = heights.GetLength(0);
            int width = heights.GetLength(1);
            if (xBase < 0 || yBase < 0 || xBase + width > resolution || yBase + height > resolution)
            {
                throw new ArgumentException("X or Y base out of bounds. Setting up to " + (xBase + width) + "x" + (yBase + height) + " while map size is " + resolution + "x" + resolution);
            }

            for (int z = 0; z < height; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    _heights[yBase + z, xBase + x] = Math.Max(0f, Math.Min(1f, heights[z, x]));
                }
            }
        }

        /// <summary>The world height at normalised coordinates, interpolated bilinearly between samples.</summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            int last = heightmapResolution - 1;
            float fx = Clamp01(x) * last;
            float fz = Clamp01(y) * last;
            int x0 = Math.Min((int)fx, last - 1);
            int z0 = Math.Min((int)fz, last - 1);
            float tx = fx - x0;
            float tz = fz - z0;
            float h00 = _heights[z0, x0];
            float h10 = _heights[z0, x0 + 1];
            float h01 = _heights[z0 + 1, x0];
            float h11 = _heights[z0 + 1, x0 + 1];
            float bottom = h00 + (h10 - h00) * tx;
            float top = h01 + (h11 - h01) * tx;
            return (bottom + (top - bottom) * tz) * _size.y;
        }

        /// <summary>The surface normal at normalised coordinates, from the interpolated slope over one sample step.</summary>
        public Vector3 GetInterpolatedNormal(float x, float y)
        {
            int last = heightmapResolution - 1;
            float step = 1f / last;
            float dx = (GetInterpolatedHeight(x + step, y) - GetInterpolatedHeight(x - step, y)) / (2f * step * _size.x);
            float dz = (GetInterpolatedHeight(x, y + step) - GetInterpolatedHeight(x, y - step)) / (2f * step * _size.z);
            return new Vector3(-dx, 1f, -dz).normalized;
        }

        private static float Clamp01(float value)
        {
            return value < 0f ? 0f : (value > 1f ? 1f : value);
        }
    }
}
