// Stand-in for the typed parameters of UnityEngine.Rendering.PostProcessing (Post-processing Stack v2): FloatParameter, IntParameter, BoolParameter, TextureParameter.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>A float settings value.</summary>
    [Serializable]
    public sealed class FloatParameter : ParameterOverride<float> { }

    /// <summary>An int settings value.</summary>
    [Serializable]
    public sealed class IntParameter : ParameterOverride<int> { }

    /// <summary>A bool settings value.</summary>
    [Serializable]
    public sealed class BoolParameter : ParameterOverride<bool> { }

    /// <summary>A texture settings value.</summary>
    [Serializable]
    public sealed class TextureParameter : ParameterOverride<Texture> { }
}
