// Stand-in for the camera enums of UnityEngine (Unity engine): DepthTextureMode, RenderingPath.
using System;

namespace UnityEngine
{
    /// <summary>Depth textures a camera makes.</summary>
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    /// <summary>The rendering path of a camera.</summary>
    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3
    }
}
