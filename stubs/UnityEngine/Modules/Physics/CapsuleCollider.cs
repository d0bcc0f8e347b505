// Stand-in for UnityEngine.CapsuleCollider (Unity engine): a capsule given by center, radius, height and axis.
namespace UnityEngine
{
    /// <summary>A capsule collider.</summary>
    public class CapsuleCollider : Collider
    {
        /// <summary>Capsule center in local space.</summary>
        public Vector3 center { get; set; } = Vector3.zero;

        /// <summary>Capsule radius in local space.</summary>
        public float radius { get; set; } = 0.5f;

        /// <summary>Capsule height in local space, caps included.</summary>
        public float height { get; set; } = 2f;

        /// <summary>Capsule axis: 0 = x, 1 = y, 2 = z.</summary>
        public int direction { get; set; } = 1;

        internal override Bounds ComputeWorldBounds()
        {
            return CapsuleBounds(center, radius, height, direction);
        }
    }
}
