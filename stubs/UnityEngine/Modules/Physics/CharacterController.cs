// Stand-in for UnityEngine.CharacterController (Unity engine): a capsule moved by Move, stopped by the bounds of other colliders.
namespace UnityEngine
{
    /// <summary>
    /// A capsule collider moved by <see cref="Move"/>: the motion is swept (sideways, then up or down)
    /// against the world bounds of the other solid colliders and stops short of them by skinWidth.
    /// </summary>
    public class CharacterController : Collider
    {
        /// <summary>Capsule center in local space.</summary>
        public Vector3 center { get; set; } = Vector3.zero;

        /// <summary>Capsule radius.</summary>
        public float radius { get; set; } = 0.5f;

        /// <summary>Capsule height, caps included.</summary>
        public float height { get; set; } = 2f;

        /// <summary>Steepest slope climbed, in degrees (kept).</summary>
        public float slopeLimit { get; set; } = 45f;

        /// <summary>Highest step climbed (kept).</summary>
        public float stepOffset { get; set; } = 0.3f;

        /// <summary>Gap kept between the capsule and what it touches.</summary>
        public float skinWidth { get; set; } = 0.08f;

        /// <summary>Whether other bodies collide with this one (kept).</summary>
        public bool detectCollisions { get; set; } = true;

        /// <summary>Velocity of the last Move: the distance actually moved over the frame time.</summary>
        public Vector3 velocity { get; private set; }

        /// <summary>Whether the last Move touched something below.</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Moves by <paramref name="motion"/>, stopping at other colliders; reports the sides touched.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            CollisionFlags flags = CollisionFlags.None;
            Sweep(new Vector3(motion.x, 0f, motion.z), CollisionFlags.Sides, ref flags);
            Sweep(new Vector3(0f, motion.y, 0f), motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above, ref flags);
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }

        internal override Bounds ComputeWorldBounds()
        {
            return CapsuleBounds(center, radius, height, 1);
        }

        private void Sweep(Vector3 delta, CollisionFlags side, ref CollisionFlags flags)
        {
            float distance = delta.magnitude;
            if (distance < 1e-6f)
            {
                return;
            }
            Vector3 dir = delta / distance;
            Bounds own = bounds;
            float nearest = float.PositiveInfinity;
            Collider nearestCollider = null;
            Vector3 nearestNormal = Vector3.zero;
            foreach (Collider other in Physics.Candidates(Physics.AllLayers, QueryTriggerInteraction.Ignore))
            {
                if (other == this || IsOwnPart(other) || Physics.Ignores(this, other))
                {
                    continue;
                }
                Bounds box = other.bounds;
                float enter;
                Vector3 normal;
                if (!Physics.RayBox(own.center, dir, box.min - own.extents, box.max + own.extents, out enter, out normal))
                {
                    continue;
                }
                if (enter < 0f || enter > distance + skinWidth || enter >= nearest)
                {
                    continue;
                }
                nearest = enter;
                nearestCollider = other;
                nearestNormal = normal;
            }
            float travel = distance;
            if (nearestCollider != null)
            {
                travel = Mathf.Max(0f, Mathf.Min(distance, nearest - skinWidth));
                flags |= side;
            }
            transform.position += dir * travel;
            if (nearestCollider != null)
            {
                Bounds box = nearestCollider.bounds;
                Vector3 point = Physics.ClosestOnBox(bounds.center, box.min, box.max);
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(point, nearestNormal), SendMessageOptions.DontRequireReceiver);
            }
        }

        private bool IsOwnPart(Collider other)
        {
            for (Transform t = other.transform; t != null; t = t.parent)
            {
                if (t == transform)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
