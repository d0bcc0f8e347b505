// Stand-in for UnityEngine.ImageConversion (Unity engine): PNG encoding and decoding of Texture2D pixels, done for real.
namespace UnityEngine
{
    /// <summary>Encodes textures to PNG and decodes PNG data into textures.</summary>
    public static class ImageConversion
    {
        /// <summary>The texture's pixels as a PNG file (8-bit RGBA).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            return PngCodec.Encode(tex.width, tex.height, tex.GetPixels());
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
            int width;
            int height;
            Color[] pixels;
            if (!PngCodec.TryDecode(data, out width, out height, out pixels))
            {
                return false;
            }

            tex.Replace(width, height, pixels);
            return true;
        }
    }
}
