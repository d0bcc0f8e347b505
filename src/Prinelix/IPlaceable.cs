/*
 * Placement contract: Placing takes a ghost transform, a ray and a Y rotation and returns a bool,
 * while Place takes no arguments.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IPlaceable
    {
        bool CanPlace { get; set; }
        float PlacingDistance { get; }

        void Place();
        bool Placing(Transform ghost, PrinelixRay ray, float yRotation);
    }
}
