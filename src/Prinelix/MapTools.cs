/*
 * Converts between 257x257 float height arrays and textures, and turns map names into a save-safe
 * form. The round trip keeps index order: row x is written to pixel row x, and GetPixels reads it
 * back into heights[j, ...].
 */
using UnityEngine;

namespace Prinelix
{
    public static class MapTools
    {
        public static Texture2D CreateHeightmapTexture(float[,] heightData)
        {
            Texture2D preview = new Texture2D(257, 257, TextureFormat.ARGB32, false, false);
            for (int x = 0; x < 257; x++)
            {
                for (int z = 0; z < 257; z++)
                {
                    float height = heightData[x, z];
                    float alpha = 1.0f;

                    // Checks to see if terrain is actually below ocean floor testHeight
                    //  We do this so that we can always know what is ocean with an alpha of 0.
                    float testHeight = height*150 - Mathf.Abs(-100);   
                    if (testHeight < 0)
                    {
                        height = 0.0f;
                        alpha = 0.0f;
                    }
                    var pixel = new Color(height, height, height, alpha);
                    preview.SetPixel(z, x, pixel);
                }
            }
            preview.Apply();
            return preview;
        }

        public static float[,] GetHeightsFromTexture(Texture2D heightmap)
        {
            float[,] heights = new float[257, 257];
            // The indexing assumes a width of 257. Grayscale of an equal-channel colour gives back
            // that channel, so alpha is lost and ocean cells read back as 0.
            Color[] pix = heightmap.GetPixels();
            for (int j = 0; j < 257; j++)
            {
                for (int i = 0; i < 257; i++)
                {
                    Color currentPix = pix[j * 257 + i];
                    heights[j, i] = currentPix.grayscale;
                }
            }
            return heights;
        }
        
        public static string FormatNameForSave(this string mapName)
        {
            // For example, "My Map" becomes "My_Map".
            return mapName.Replace(" ", "_");
        }
    }
}
