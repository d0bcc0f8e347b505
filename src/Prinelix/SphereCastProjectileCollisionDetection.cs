/*
 * Sweeps a sphere of _radius along the ray, so a thin target near the path still counts as a hit.
 */
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// A "fat raycast"
    /// </summary>
    public class SphereCastProjectileCollisionDetection : ProjectileCollisionDetectionBase
    {
        [SerializeField]
        private float _radius = default;

        public override bool CheckCollisions(Ray ray, out RaycastHit hitInfo, float distance, int layermask)
        {
            // The sweep is shortened by the radius so the sphere's front edge reaches at most the
            // requested distance. With distance 1 and radius 0.2, the centre travels 0.8 and the
            // front edge reaches 1.0.
            return Physics.SphereCast(ray, _radius, out hitInfo, distance - _radius, layermask);
        }
    }
}
