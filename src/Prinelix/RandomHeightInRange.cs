/*
 * Sets the placement's y to a random height inside the world height limits, each shrunk by half
 * the object's size; for example, limits 0 and 10 with size 2 give 1 to 9. Min and Abs keep this
 * working when the limits are inverted.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class RandomHeightInRange : PlacementModifier
    {
        public override void ModifyPlacement(ref Placement placement, IPlacementSettings settings)
        {
            float minimumHeight = settings.MinimumWorldHeight + settings.Size.y / 2;
            float maximumHeight = settings.MaximumWorldHeight - settings.Size.y / 2;
            float range = UnityEngine.Random.value * Mathf.Abs(minimumHeight - maximumHeight);
            placement.Position.y = Mathf.Min(minimumHeight, maximumHeight) + range;
        }
    }
}
