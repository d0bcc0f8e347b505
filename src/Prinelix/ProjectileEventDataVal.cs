using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Where a projectile hit and the surface it hit, handed to its Stuck and Broken listeners.
    /// </summary>
    public struct ProjectileEventDataVal : IProjectileEventData
    {
        public ProjectileEventDataVal(Vector3 position, global::PhysicMaterial material)
        {
            Position = position;
            Material = material;
        }

        public Vector3 Position { get; }

        public global::PhysicMaterial Material { get; }
    }
}
