// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessLayer (Post-processing Stack v2): the camera component of the stack.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// The camera component that runs the stack; src uses its anti-aliasing modes.
    /// </summary>
    public class PostProcessLayer : MonoBehaviour
    {
        /// <summary>The anti-aliasing a layer can run.</summary>
        public enum Antialiasing
        {
            None,
            FastApproximateAntialiasing,
            SubpixelMorphologicalAntialiasing,
            TemporalAntialiasing,
        }
    }
}
