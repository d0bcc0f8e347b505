// Stand-in for UnityEngine.Rigidbody (Unity engine): body values kept; forces change the velocity as ForceMode says; no simulation step.
namespace UnityEngine
{
    /// <summary>
    /// A rigid body. Nothing moves it over time (there is no simulation step); forces and torques
    /// change <see cref="velocity"/> and <see cref="angularVelocity"/> by Unity's ForceMode rules,
    /// and position/rotation write through to the transform.
    /// </summary>
    public class Rigidbody : Component
    {
        private float _mass = 1f;
        private RigidbodyConstraints _constraints = RigidbodyConstraints.None;

        /// <summary>Linear velocity (kept).</summary>
        public Vector3 velocity { get; set; }

        /// <summary>Angular velocity in radians per second (kept).</summary>
        public Vector3 angularVelocity { get; set; }

        /// <summary>Mass; forces divide by it.</summary>
        public float mass
        {
            get { return _mass; }
            set { _mass = Mathf.Max(value, 1e-7f); }
        }

        /// <summary>Linear drag (kept).</summary>
        public float drag { get; set; }

        /// <summary>Angular drag (kept).</summary>
        public float angularDrag { get; set; } = 0.05f;

        /// <summary>A kinematic body is not moved by forces.</summary>
        public bool isKinematic { get; set; }

        /// <summary>Whether gravity would act on the body (kept).</summary>
        public bool useGravity { get; set; } = true;

        /// <summary>Frozen axes; forces leave frozen components of the velocities unchanged.</summary>
        public RigidbodyConstraints constraints
        {
            get { return _constraints; }
            set
            {
                _constraints = value;
                velocity = FreezeLinear(velocity);
                angularVelocity = FreezeAngular(angularVelocity);
            }
        }

        /// <summary>Interpolation setting (kept).</summary>
        public RigidbodyInterpolation interpolation { get; set; } = RigidbodyInterpolation.None;

        /// <summary>Collision detection setting (kept).</summary>
        public CollisionDetectionMode collisionDetectionMode { get; set; } = CollisionDetectionMode.Discrete;

        /// <summary>World position of the body: the transform's.</summary>
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>World rotation of the body: the transform's.</summary>
        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>Moves the body to a position (at once: there is no simulation step to interpolate over).</summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        /// <summary>Turns the body to a rotation (at once).</summary>
        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        /// <summary>Bodies never sleep here, so there is nothing to wake.</summary>
        public void WakeUp()
        {
        }

        /// <summary>Adds a world-space force.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            velocity = FreezeLinear(velocity + VelocityChange(force, mode, _mass));
        }

        /// <summary>Adds a force given in the body's local space.</summary>
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.TransformDirection(force), mode);
        }

        /// <summary>
        /// Adds a world-space torque. Force and Impulse are divided by the inertia, that of a solid box
        /// the size of the body's colliders; Acceleration and VelocityChange ignore it, as AddForce's do the mass.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 local = Quaternion.Inverse(transform.rotation) * torque;
            Vector3 inertia = mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? Vector3.one : InertiaTensor();
            Vector3 perInertia = new Vector3(local.x / inertia.x, local.y / inertia.y, local.z / inertia.z);
            Vector3 change = transform.rotation * VelocityChange(perInertia, mode, 1f);
            angularVelocity = FreezeAngular(angularVelocity + change);
        }

        /// <summary>Adds a force at a world point: the force plus the torque it makes about the centre of mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - WorldCenterOfMass(), force), mode);
        }

        /// <summary>
        /// Pushes the body away from an explosion: full force at the centre falling linearly to none at
        /// <paramref name="explosionRadius"/> (0 = no falloff); the explosion point is lowered by
        /// <paramref name="upwardsModifier"/> to lift the body.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 center = WorldCenterOfMass();
            float distance = (center - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 direction = center - from;
            if (direction.sqrMagnitude < 1e-12f)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(direction.normalized * (explosionForce * falloff), mode);
        }

        /// <summary>Velocity of a world point of the body: linear plus angular × offset.</summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocity + Vector3.Cross(angularVelocity, worldPoint - WorldCenterOfMass());
        }

        private static Vector3 VelocityChange(Vector3 amount, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / mass;
                case ForceMode.VelocityChange:
                    return amount;
                default:
                    return amount / mass * Time.fixedDeltaTime;
            }
        }

        private Vector3 WorldCenterOfMass()
        {
            Collider[] colliders = GetComponentsInChildren<Collider>();
            if (colliders.Length == 0)
            {
                return transform.position;
            }
            Bounds all = colliders[0].bounds;
            for (int i = 1; i < colliders.Length; i++)
            {
                all.Encapsulate(colliders[i].bounds);
            }
            return all.center;
        }

        private Vector3 InertiaTensor()
        {
            Vector3 size = Vector3.one;
            Collider[] colliders = GetComponentsInChildren<Collider>();
            if (colliders.Length > 0)
            {
                Bounds all = colliders[0].bounds;
                for (int i = 1; i < colliders.Length; i++)
                {
                    all.Encapsulate(colliders[i].bounds);
                }
                size = all.size;
            }
            float k = _mass / 12f;
            Vector3 tensor = new Vector3(
                k * (size.y * size.y + size.z * size.z),
                k * (size.x * size.x + size.z * size.z),
                k * (size.x * size.x + size.y * size.y));
            return new Vector3(Mathf.Max(tensor.x, 1e-6f), Mathf.Max(tensor.y, 1e-6f), Mathf.Max(tensor.z, 1e-6f));
        }

        private Vector3 FreezeLinear(Vector3 v)
        {
            return new Vector3(
                (_constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : v.x,
                (_constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : v.y,
                (_constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : v.z);
        }

        private Vector3 FreezeAngular(Vector3 v)
        {
            return new Vector3(
                (_constraints & RigidbodyConstraints.FreezeRotationX) != 0 ? 0f : v.x,
                (_constraints & RigidbodyConstraints.FreezeRotationY) != 0 ? 0f : v.y,
                (_constraints & RigidbodyConstraints.FreezeRotationZ) != 0 ? 0f : v.z);
        }
    }
}
