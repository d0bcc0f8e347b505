// Stand-in for UnityEngine.Rendering.PostProcessing.PropertySheet (Post-processing Stack v2): a material and its property block.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// A material built from an effect shader together with the property block set on it.
    /// </summary>
    public sealed class PropertySheet
    {
        internal PropertySheet(Material material)
        {
            this.material = material;
            properties = new MaterialPropertyBlock();
        }

        /// <summary>The properties set for the next draw.</summary>
        public MaterialPropertyBlock properties { get; private set; }

        /// <summary>The material drawn with.</summary>
        public Material material { get; private set; }
    }
}
