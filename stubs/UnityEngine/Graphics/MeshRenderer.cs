// Stand-in for UnityEngine.MeshRenderer (Unity engine): draws the MeshFilter's mesh; its bounds come from that mesh.
namespace UnityEngine
{
    /// <summary>Draws the mesh of the MeshFilter on the same object; bounds come from that mesh.</summary>
    public class MeshRenderer : Renderer
    {
        internal override bool TryGetLocalBounds(out Bounds local)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            Mesh mesh = filter != null ? filter.sharedMesh : null;
            if (mesh == null)
            {
                local = default(Bounds);
                return false;
            }

            local = mesh.bounds;
            return true;
        }
    }
}
