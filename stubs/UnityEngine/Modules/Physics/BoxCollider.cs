// Stand-in for UnityEngine.BoxCollider (Unity engine): a box given by center and size in local space.
namespace UnityEngine
{
    /// <summary>A box collider.</summary>
    public class BoxCollider : Collider
    {
        /// <summary>Box center in local space.</summary>
        public Vector3 center { get; set; } = Vector3.zero;

        /// <summary>Box size in local space.</summary>
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds ComputeWorldBounds()
        {
            return TransformLocalBox(center, size);
        }
    }
}
