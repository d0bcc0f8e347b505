// Stand-in for UnityEngine.Light (Unity engine): a light's settings, kept as set; nothing is lit.
namespace UnityEngine
{
    /// <summary>A light. Its settings are kept; nothing is lit.</summary>
    public class Light : Behaviour
    {
        /// <summary>Brightness.</summary>
        public float intensity { get; set; } = 1f;

        /// <summary>Colour.</summary>
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        /// <summary>Strength of the shadows (0..1).</summary>
        public float shadowStrength { get; set; } = 1f;
    }
}
