// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine): a renderer with its own mesh; no skinning is done.
namespace UnityEngine
{
    /// <summary>A renderer that holds its own mesh; no skinning is done, so bounds come from the mesh.</summary>
    public class SkinnedMeshRenderer : Renderer
    {
        /// <summary>The mesh drawn.</summary>
        public Mesh sharedMesh { get; set; }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            if (sharedMesh == null)
            {
                local = default(Bounds);
                return false;
            }

            local = sharedMesh.bounds;
            return true;
        }
    }
}
