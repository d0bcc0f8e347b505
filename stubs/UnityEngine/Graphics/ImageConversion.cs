// Stand-in for UnityEngine.ImageConversion (Unity engine): PNG encoding and decoding of Texture2D pixels, done by the BigGustave package.
using System;
using BigGustave;

namespace UnityEngine
{
    /// <summary>Encodes textures to PNG and decodes PNG data into textures.</summary>
    public static class ImageConversion
    {
        /// <summary>The texture's pixels as a PNG file (8-bit RGBA).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            PngBuilder builder = PngBuilder.Create(tex.width, tex.height, true);
            Color[] pixels = tex.GetPixels();
            for (int i = 0; i < pixels.Length; i++)
            {
                // Rows are stored top-down in PNG; Unity's pixel rows go bottom-up.
                Color32 c = pixels[i];
                builder.SetPixel(new Pixel(c.r, c.g, c.b, c.a, false), i % tex.width, tex.height - 1 - i / tex.width);
            }

            return builder.Save();
        }

        /// <summary>
        /// Replaces the texture's size and pixels with the decoded image. PNG is decoded; other data
        /// (JPEG, or anything unreadable) returns false and leaves the texture unchanged.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            return LoadImage(tex, data, false);
        }

        /// <summary>As <see cref="LoadImage(Texture2D, byte[])"/>; nothing is uploaded, so the flag has no effect.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            Png png;
            try
            {
                png = Png.Open(data);
            }
            catch (Exception)
            {
                return false;
            }

            Color[] pixels = new Color[png.Width * png.Height];
            for (int i = 0; i < pixels.Length; i++)
            {
                Pixel p = png.GetPixel(i % png.Width, png.Height - 1 - i / png.Width);
                pixels[i] = new Color32(p.R, p.G, p.B, p.A);
            }

            tex.Replace(png.Width, png.Height, pixels);
            return true;
        }
    }
}
