using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// How a flying projectile probes ahead for what it hits; ProjectileMovement asks it every
    /// physics step.
    /// </summary>
    public abstract class ProjectileCollisionDetectionBase : MonoBehaviour
    {
        /// <summary>
        /// True when something on the layer mask lies along the ray within distance; hitInfo then
        /// holds the hit.
        /// </summary>
        public abstract bool CheckCollisions(Ray ray, out RaycastHit hitInfo, float distance, int layermask);
    }
}
