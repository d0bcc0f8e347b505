/*
 * A single Physics.Raycast along the given ray, which reports the nearest hit within the distance
 * on the layer mask.
 */
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Collision detection
    /// </summary>
    public class RaycastProjectileCollisionDetection : ProjectileCollisionDetectionBase
    {
        public override bool CheckCollisions(Ray ray, out RaycastHit hitInfo, float distance, int layermask)
        {
            return Physics.Raycast(ray, out hitInfo, distance, layermask);
        }
    }
}
