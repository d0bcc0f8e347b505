// Stand-in for SSAOPro (SSAO Pro asset): the screen-space ambient occlusion image effect; values kept, nothing rendered.
using UnityEngine;

/// <summary>
/// Screen-space ambient occlusion on a camera: sampling, resolution and blur settings.
/// </summary>
public class SSAOPro : MonoBehaviour
{
    /// <summary>How many samples each pixel takes.</summary>
    public enum SampleCount
    {
        VeryLow,
        Low,
        Medium,
    }

    /// <summary>How the occlusion is blurred.</summary>
    public enum BlurMode
    {
        Gaussian,
        HighQualityBilateral,
    }

    /// <summary>Divides the render size; 1 renders at full size.</summary>
    public int Downsampling = 1;

    /// <summary>The sample count.</summary>
    public SampleCount Samples = SampleCount.Medium;

    /// <summary>The blur mode.</summary>
    public BlurMode Blur;
}
