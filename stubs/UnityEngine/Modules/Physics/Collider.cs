// Stand-in for UnityEngine.Collider (Unity engine): base of the colliders; world bounds from the shape and the transform.
namespace UnityEngine
{
    /// <summary>A collider: its world bounds are what the Physics queries test.</summary>
    public class Collider : Component
    {
        private bool _enabled = true;
        private PhysicMaterial _sharedMaterial;
        private PhysicMaterial _material;

        /// <summary>Whether the collider takes part in queries.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>A trigger is reported by queries only when triggers are asked for.</summary>
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>The shared physic material (kept).</summary>
        public PhysicMaterial sharedMaterial
        {
            get { return _sharedMaterial; }
            set
            {
                _sharedMaterial = value;
                _material = null;
            }
        }

        /// <summary>This collider's own copy of its material, made on first use as Unity does.</summary>
        public PhysicMaterial material
        {
            get
            {
                if (_material == null)
                {
                    string baseName = _sharedMaterial != null ? _sharedMaterial.name : "Default";
                    _material = new PhysicMaterial(baseName + " (Instance)");
                }
                return _material;
            }
            set
            {
                _material = value;
                _sharedMaterial = value;
            }
        }

        /// <summary>World-space axis-aligned bounds of the shape.</summary>
        public Bounds bounds
        {
            get { return ComputeWorldBounds(); }
        }

        /// <summary>World bounds of the shape; a plain collider is a point at its transform.</summary>
        internal virtual Bounds ComputeWorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        /// <summary>World AABB of a local box (center, size) under this collider's transform.</summary>
        internal Bounds TransformLocalBox(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 half = size * 0.5f;
            Vector3 first = t.TransformPoint(center + new Vector3(-half.x, -half.y, -half.z));
            Bounds result = new Bounds(first, Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) != 0 ? half.x : -half.x,
                    (i & 2) != 0 ? half.y : -half.y,
                    (i & 4) != 0 ? half.z : -half.z);
                result.Encapsulate(t.TransformPoint(center + corner));
            }
            return result;
        }

        /// <summary>World AABB of a capsule along a local axis (0 = x, 1 = y, 2 = z).</summary>
        internal Bounds CapsuleBounds(Vector3 center, float radius, float height, int direction)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            float sx = Mathf.Abs(scale.x);
            float sy = Mathf.Abs(scale.y);
            float sz = Mathf.Abs(scale.z);
            Vector3 localAxis;
            float axisScale;
            float radiusScale;
            if (direction == 0)
            {
                localAxis = Vector3.right;
                axisScale = sx;
                radiusScale = Mathf.Max(sy, sz);
            }
            else if (direction == 2)
            {
                localAxis = Vector3.forward;
                axisScale = sz;
                radiusScale = Mathf.Max(sx, sy);
            }
            else
            {
                localAxis = Vector3.up;
                axisScale = sy;
                radiusScale = Mathf.Max(sx, sz);
            }
            float worldRadius = radius * radiusScale;
            float worldHeight = Mathf.Max(height * axisScale, 2f * worldRadius);
            float halfSegment = worldHeight * 0.5f - worldRadius;
            Vector3 worldCenter = t.TransformPoint(center);
            Vector3 worldAxis = (t.rotation * localAxis) * halfSegment;
            Vector3 extent = new Vector3(worldRadius, worldRadius, worldRadius);
            Bounds result = new Bounds(worldCenter + worldAxis, extent * 2f);
            result.Encapsulate(new Bounds(worldCenter - worldAxis, extent * 2f));
            return result;
        }
    }
}
