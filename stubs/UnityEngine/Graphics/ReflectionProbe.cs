// Stand-in for UnityEngine.ReflectionProbe (Unity engine): a reflection probe's settings, kept as set; nothing is captured.
namespace UnityEngine
{
    /// <summary>A reflection probe. Its settings are kept; nothing is captured.</summary>
    public sealed class ReflectionProbe : Behaviour
    {
        /// <summary>The colour the probe clears to.</summary>
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
    }
}
