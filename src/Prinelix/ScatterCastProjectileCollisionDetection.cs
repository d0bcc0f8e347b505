/*
 * Tries one straight raycast first. If that misses, it tries up to _numberOfRays extra raycasts
 * from randomly offset origins, keeping the same direction, and returns the first one that hits.
 */
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Scatters the ray around to improve hit chances
    /// </summary>
    public class ScatterCastProjectileCollisionDetection : ProjectileCollisionDetectionBase
    {
        [SerializeField]
        private float _radius = default;
        [SerializeField]
        private float _numberOfRays = default;

        public override bool CheckCollisions(Ray ray, out RaycastHit hitInfo, float distance, int layermask)
        {
            if (Physics.Raycast(ray, out hitInfo, distance, layermask))
            {
                return true;
            }

            // _numberOfRays is a float compared with an int counter, so a value of 2.5 runs three
            // rays (r = 0, 1, 2).
            for (int r = 0; r < _numberOfRays; r++)
            {
                // Clearing z after the random sphere point puts the offset in the world XY plane,
                // within _radius. The offset is not turned to face the ray direction.
                Vector3 offset = Random.insideUnitSphere * _radius;
                offset.z = 0.0f;

                if (Physics.Raycast(new Ray(ray.origin + offset, ray.direction), out hitInfo, distance, layermask))
                {
                    return true;
                }
            }

            hitInfo = default;
            return false;
        }
    }
}
