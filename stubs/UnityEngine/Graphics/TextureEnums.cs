// Stand-in for the texture enums of UnityEngine (Unity engine): TextureFormat, RenderTextureFormat, FilterMode, TextureWrapMode.
namespace UnityEngine
{
    /// <summary>Pixel format of a Texture2D/Texture3D (values as in Unity).</summary>
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>Pixel format of a RenderTexture (values as in Unity).</summary>
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Default = 7
    }

    /// <summary>Texture filtering.</summary>
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    /// <summary>How coordinates outside 0..1 are sampled.</summary>
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}
