// Stand-in for UnityEngine.ControllerColliderHit (Unity engine): what a CharacterController.Move ran into.
namespace UnityEngine
{
    /// <summary>Sent with OnControllerColliderHit when a Move is stopped by a collider.</summary>
    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }

        /// <summary>World point of contact.</summary>
        public Vector3 point { get; }

        /// <summary>Normal of the surface touched.</summary>
        public Vector3 normal { get; }
    }
}
