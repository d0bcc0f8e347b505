// Stand-in for UnityEngine.Texture2D (Unity engine): a 2D texture whose pixels are kept in memory.
using System;

namespace UnityEngine
{
    /// <summary>A 2D texture. Its pixels are kept (as Color) and returned; nothing is uploaded.</summary>
    public class Texture2D : Texture
    {
        private static Texture2D _whiteTexture;
        private static Texture2D _blackTexture;

        private Color[] _pixels;

        /// <summary>A texture of the given size (RGBA32, with mipmaps), every pixel (0,0,0,0).</summary>
        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true, false)
        {
        }

        /// <summary>A texture of the given size and format, every pixel (0,0,0,0).</summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : this(width, height, textureFormat, mipChain, false)
        {
        }

        /// <summary>A texture of the given size and format, every pixel (0,0,0,0).</summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture size must not be negative.");
            }

            format = textureFormat;
            Allocate(width, height);
        }

        /// <summary>A 4x4 white texture.</summary>
        public static Texture2D whiteTexture
        {
            get
            {
                if (_whiteTexture == null)
                {
                    _whiteTexture = Filled(new Color(1f, 1f, 1f, 1f), "UnityWhite");
                }

                return _whiteTexture;
            }
        }

        /// <summary>A 4x4 black texture.</summary>
        public static Texture2D blackTexture
        {
            get
            {
                if (_blackTexture == null)
                {
                    _blackTexture = Filled(new Color(0f, 0f, 0f, 0f), "UnityBlack");
                }

                return _blackTexture;
            }
        }

        /// <summary>The pixel format.</summary>
        public TextureFormat format { get; private set; }

        public override int width
        {
            get { return base.width; }
            set { throw new NotSupportedException("The size of a Texture2D is set by its constructor or LoadImage."); }
        }

        public override int height
        {
            get { return base.height; }
            set { throw new NotSupportedException("The size of a Texture2D is set by its constructor or LoadImage."); }
        }

        /// <summary>Sets one pixel (ignored outside the texture, as Unity does for clamp).</summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                _pixels[y * width + x] = color;
            }
        }

        /// <summary>One pixel; coordinates outside are wrapped or clamped by <see cref="Texture.wrapMode"/>.</summary>
        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }

            return _pixels[Wrap(y, height) * width + Wrap(x, width)];
        }

        /// <summary>All pixels, row by row from the bottom.</summary>
        public Color[] GetPixels()
        {
            return GetPixels(0);
        }

        /// <summary>All pixels of a mip level (only level 0 is kept).</summary>
        public Color[] GetPixels(int miplevel)
        {
            CheckMip(miplevel);
            return (Color[])_pixels.Clone();
        }

        /// <summary>Nothing to upload; kept for the caller's order of calls.</summary>
        public void Apply()
        {
        }

        /// <summary>Nothing to upload; kept for the caller's order of calls.</summary>
        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// Reads pixels from the active render target into this texture at (destX, destY). Nothing is
        /// rendered, so the read area is the cleared colour (0,0,0,0).
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int readWidth = (int)source.width;
            int readHeight = (int)source.height;
            for (int y = 0; y < readHeight; y++)
            {
                for (int x = 0; x < readWidth; x++)
                {
                    SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 0f));
                }
            }
        }

        internal void Replace(int width, int height, Color[] pixels)
        {
            Allocate(width, height);
            Array.Copy(pixels, _pixels, _pixels.Length);
        }

        private void Allocate(int newWidth, int newHeight)
        {
            base.width = newWidth;
            base.height = newHeight;
            _pixels = new Color[newWidth * newHeight];
        }

        private int Wrap(int value, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return value < 0 ? 0 : (value >= size ? size - 1 : value);
            }

            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        private void CheckMip(int miplevel)
        {
            if (miplevel != 0)
            {
                throw new ArgumentException("Only mip level 0 is kept by the stand-in.");
            }
        }

        private static Texture2D Filled(Color color, string textureName)
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            for (int i = 0; i < texture._pixels.Length; i++)
            {
                texture._pixels[i] = color;
            }

            texture.name = textureName;
            return texture;
        }
    }
}
