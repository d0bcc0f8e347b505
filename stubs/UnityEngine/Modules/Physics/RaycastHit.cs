// Stand-in for UnityEngine.RaycastHit (Unity engine): the result of a ray or shape cast.
namespace UnityEngine
{
    /// <summary>Where a cast hit a collider.</summary>
    public struct RaycastHit
    {
        private Vector3 _point;
        private Vector3 _normal;
        private float _distance;
        private Collider _collider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            _collider = collider;
            _point = point;
            _normal = normal;
            _distance = distance;
        }

        /// <summary>The collider that was hit.</summary>
        public Collider collider
        {
            get { return _collider; }
        }

        /// <summary>World point of impact.</summary>
        public Vector3 point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>Surface normal at the point of impact.</summary>
        public Vector3 normal
        {
            get { return _normal; }
            set { _normal = value; }
        }

        /// <summary>Distance from the cast origin to the impact.</summary>
        public float distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        /// <summary>The Rigidbody of the collider hit, if any.</summary>
        public Rigidbody rigidbody
        {
            get { return _collider != null ? _collider.attachedRigidbody : null; }
        }
    }
}
