// Stand-in for kode80.Clouds.kode80Clouds (kode80 Clouds asset): the volumetric clouds component; values kept, nothing rendered.
using UnityEngine;

namespace kode80.Clouds
{
    /// <summary>
    /// Ray-marched volumetric clouds: sampling and lighting settings.
    /// </summary>
    public class kode80Clouds : MonoBehaviour
    {
        /// <summary>How many screen pixels one ray-marched pixel covers.</summary>
        public enum SubPixelSize
        {
            Sub2x2,
            Sub4x4,
        }

        /// <summary>The sub-pixel rendering size.</summary>
        public SubPixelSize subPixelSize = SubPixelSize.Sub2x2;

        /// <summary>The most ray-march steps per pixel.</summary>
        public int maxIterations;

        /// <summary>The light that lights the clouds.</summary>
        public Light sunLight;

        /// <summary>Colour of the cloud tops.</summary>
        public Color cloudTopColor = Color.white;

        /// <summary>Colour of the cloud bases.</summary>
        public Color cloudBaseColor = Color.white;

        /// <summary>Strength of the sun light on the clouds.</summary>
        public float sunScalar = 1f;

        /// <summary>Strength of the ambient light on the clouds.</summary>
        public float ambientScalar = 1f;
    }
}
