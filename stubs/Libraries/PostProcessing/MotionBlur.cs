// Stand-in for UnityEngine.Rendering.PostProcessing.MotionBlur (Post-processing Stack v2): the motion blur settings.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>The motion blur effect's settings; src switches it through <c>enabled</c>.</summary>
    [Serializable]
    public sealed class MotionBlur : PostProcessEffectSettings { }
}
