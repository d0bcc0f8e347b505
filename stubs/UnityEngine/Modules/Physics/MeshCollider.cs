// Stand-in for UnityEngine.MeshCollider (Unity engine): bounds from the shared mesh's bounds.
namespace UnityEngine
{
    /// <summary>A mesh collider, tested by the bounds of its mesh.</summary>
    public class MeshCollider : Collider
    {
        /// <summary>The mesh used for collision.</summary>
        public Mesh sharedMesh { get; set; }

        /// <summary>Whether the mesh is treated as convex (kept).</summary>
        public bool convex { get; set; }

        internal override Bounds ComputeWorldBounds()
        {
            if (sharedMesh == null)
            {
                return base.ComputeWorldBounds();
            }
            Bounds local = sharedMesh.bounds;
            return TransformLocalBox(local.center, local.size);
        }
    }
}
