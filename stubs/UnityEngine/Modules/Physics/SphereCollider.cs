// Stand-in for UnityEngine.SphereCollider (Unity engine): a sphere given by center and radius in local space.
namespace UnityEngine
{
    /// <summary>A sphere collider.</summary>
    public class SphereCollider : Collider
    {
        /// <summary>Sphere center in local space.</summary>
        public Vector3 center { get; set; } = Vector3.zero;

        /// <summary>Sphere radius in local space (scaled by the largest axis of the lossy scale).</summary>
        public float radius { get; set; } = 0.5f;

        internal override Bounds ComputeWorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            float s = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            float r = radius * s;
            return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
        }
    }
}
