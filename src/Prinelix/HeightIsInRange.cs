/*
 * Accepts a placement whose y lies strictly inside the world height band shrunk by half the
 * object's height at each end; for example, band 0 to 10 with size 2 accepts y between 1 and 9.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class HeightIsInRange : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            float minimumHeight = settings.MinimumWorldHeight + settings.Size.y / 2;
            float maximumHeight = settings.MaximumWorldHeight - settings.Size.y / 2;
            return placement.Position.y > minimumHeight && placement.Position.y < maximumHeight;
        }
    }
}
