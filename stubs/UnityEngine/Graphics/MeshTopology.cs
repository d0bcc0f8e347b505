// Stand-in for UnityEngine.MeshTopology (Unity engine): how mesh indices form primitives.
namespace UnityEngine
{
    /// <summary>How mesh indices form primitives.</summary>
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2
    }
}
