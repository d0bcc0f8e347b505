// Stand-in for UnityEngine.Texture3D (Unity engine): a volume texture whose pixels are kept in memory.
using System;

namespace UnityEngine
{
    /// <summary>A 3D texture; its pixels are kept and returned, nothing is uploaded.</summary>
    public sealed class Texture3D : Texture
    {
        private Color[] _pixels;

        /// <summary>A volume of the given size and format, every pixel (0,0,0,0).</summary>
        public Texture3D(int width, int height, int depth, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0 || depth < 0)
            {
                throw new ArgumentException("Texture size must not be negative.");
            }

            base.width = width;
            base.height = height;
            this.depth = depth;
            format = textureFormat;
            _pixels = new Color[width * height * depth];
        }

        /// <summary>Depth in pixels.</summary>
        public int depth { get; private set; }

        /// <summary>The pixel format.</summary>
        public TextureFormat format { get; private set; }

        /// <summary>Sets all pixels, x fastest, then y, then z.</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != _pixels.Length)
            {
                throw new ArgumentException("SetPixels needs exactly width * height * depth colours.");
            }

            Array.Copy(colors, _pixels, _pixels.Length);
        }

        /// <summary>Nothing to upload; kept for the caller's order of calls.</summary>
        public void Apply()
        {
        }
    }
}
