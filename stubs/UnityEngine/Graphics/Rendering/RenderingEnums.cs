// Stand-in for the UnityEngine.Rendering enums (Unity engine): BuiltinRenderTextureType, CameraEvent, ShadowCastingMode, AmbientMode.
namespace UnityEngine.Rendering
{
    /// <summary>Built-in render targets.</summary>
    public enum BuiltinRenderTextureType
    {
        PropertyName = -4,
        None = 0,
        CameraTarget = 2,
        Reflections = 21
    }

    /// <summary>Points in a camera's rendering where command buffers run.</summary>
    public enum CameraEvent
    {
        AfterForwardOpaque = 11,
        BeforeReflections = 21
    }

    /// <summary>How a renderer casts shadows.</summary>
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }

    /// <summary>Source of ambient light.</summary>
    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4
    }
}
