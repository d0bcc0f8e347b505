// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessEvent (Post-processing Stack v2): where in the frame an effect runs.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>The injection point of a custom effect.</summary>
    public enum PostProcessEvent
    {
        BeforeTransparent = 0,
        BeforeStack = 1,
        AfterStack = 2,
    }
}
