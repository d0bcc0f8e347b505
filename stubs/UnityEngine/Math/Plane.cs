// Stand-in for UnityEngine.Plane (Unity engine): plane as normal and distance (dot(n, p) + distance = 0).
using System;

namespace UnityEngine
{
    /// <summary>Infinite plane: points p with Dot(normal, p) + distance == 0.</summary>
    [Serializable]
    public struct Plane
    {
        private Vector3 _normal;
        private float _distance;

        public Plane(Vector3 inNormal, float d)
        {
            _normal = inNormal.normalized;
            _distance = d;
        }

        public Vector3 normal
        {
            get { return _normal; }
            set { _normal = value; }
        }

        public float distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public override string ToString()
        {
            return "(normal:" + _normal.ToString() + ", distance:" + _distance.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ")";
        }
    }
}
