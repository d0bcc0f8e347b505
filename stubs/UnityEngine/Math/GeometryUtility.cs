// Stand-in for UnityEngine.GeometryUtility (Unity engine): plane/box visibility test.
namespace UnityEngine
{
    /// <summary>Geometry helpers.</summary>
    public static class GeometryUtility
    {
        /// <summary>True if the box is on the positive side of (or crosses) every plane, as Unity's frustum test.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center;
            Vector3 e = bounds.extents;
            for (int i = 0; i < planes.Length; i++)
            {
                Vector3 n = planes[i].normal;
                float r = e.x * System.Math.Abs(n.x) + e.y * System.Math.Abs(n.y) + e.z * System.Math.Abs(n.z);
                float d = Vector3.Dot(n, c) + planes[i].distance;
                if (d + r < 0f)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
