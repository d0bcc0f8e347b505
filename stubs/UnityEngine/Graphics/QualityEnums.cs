// Stand-in for the quality enums of UnityEngine (Unity engine): ShadowProjection, ShadowResolution, AnisotropicFiltering, BlendWeights.
namespace UnityEngine
{
    /// <summary>Shadow map projection.</summary>
    public enum ShadowProjection
    {
        CloseFit = 0,
        StableFit = 1
    }

    /// <summary>Shadow map resolution.</summary>
    public enum ShadowResolution
    {
        Low = 0,
        Medium = 1,
        High = 2,
        VeryHigh = 3
    }

    /// <summary>Anisotropic filtering mode.</summary>
    public enum AnisotropicFiltering
    {
        Disable = 0,
        Enable = 1,
        ForceEnable = 2
    }

    /// <summary>Bones per vertex for skinning.</summary>
    public enum BlendWeights
    {
        OneBone = 1,
        TwoBones = 2,
        FourBones = 4
    }
}
