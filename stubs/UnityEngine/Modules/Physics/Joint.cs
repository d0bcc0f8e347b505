// Stand-in for UnityEngine.Joint (Unity engine): base of the joints; values kept, nothing simulated.
namespace UnityEngine
{
    /// <summary>A joint to another body (values kept).</summary>
    public class Joint : Component
    {
        /// <summary>The body this joint connects to (null = the world).</summary>
        public Rigidbody connectedBody { get; set; }

        /// <summary>Anchor point in local space.</summary>
        public Vector3 anchor { get; set; }

        /// <summary>Force that would break the joint.</summary>
        public float breakForce { get; set; } = float.PositiveInfinity;

        /// <summary>Torque that would break the joint.</summary>
        public float breakTorque { get; set; } = float.PositiveInfinity;
    }
}
