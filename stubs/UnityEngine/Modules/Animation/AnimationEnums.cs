// Stand-in for the UnityEngine animation enums (Unity engine): WrapMode, AnimatorUpdateMode, PlayMode.
namespace UnityEngine
{
    /// <summary>What happens when an animation's time passes its end.</summary>
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    /// <summary>Which clock an Animator follows.</summary>
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    /// <summary>Which states Animation.Play and CrossFade stop.</summary>
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }
}
