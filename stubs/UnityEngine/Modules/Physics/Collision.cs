// Stand-in for UnityEngine.Collision (Unity engine): contact data passed to OnCollision* (no simulation makes any here).
namespace UnityEngine
{
    /// <summary>A collision between two bodies.</summary>
    public class Collision
    {
        /// <summary>Relative velocity of the two bodies at the contact.</summary>
        public Vector3 relativeVelocity { get; }
    }
}
