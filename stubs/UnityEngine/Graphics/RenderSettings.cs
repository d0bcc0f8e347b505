// Stand-in for UnityEngine.RenderSettings (Unity engine): the scene's ambient lighting settings and sun, kept as set.
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>Scene lighting settings, kept as set.</summary>
    public static class RenderSettings
    {
        /// <summary>Source of ambient light.</summary>
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;

        /// <summary>Ambient light multiplier.</summary>
        public static float ambientIntensity { get; set; } = 1f;

        /// <summary>Ambient colour from above (the same value as <see cref="ambientLight"/>).</summary>
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);

        /// <summary>Ambient colour from the sides.</summary>
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);

        /// <summary>Ambient colour from below.</summary>
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);

        /// <summary>Flat ambient colour; Unity keeps it in the same slot as <see cref="ambientSkyColor"/>.</summary>
        public static Color ambientLight
        {
            get { return ambientSkyColor; }
            set { ambientSkyColor = value; }
        }

        /// <summary>The light used as the sun.</summary>
        public static Light sun { get; set; }

        internal static void Reset()
        {
            ambientMode = AmbientMode.Skybox;
            ambientIntensity = 1f;
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
            ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f, 1f);
            ambientGroundColor = new Color(0.047f, 0.043f, 0.035f, 1f);
            sun = null;
        }
    }
}
