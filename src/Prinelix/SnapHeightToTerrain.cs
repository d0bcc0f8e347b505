/*
 * Drops the placement onto the surface by casting a ray straight down against the terrain and
 * terrain object layers, setting y to the hit point plus half the object's height; on a miss, y is
 * left unchanged.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class SnapHeightToTerrain : PlacementModifier
    {
        public override void ModifyPlacement(ref Placement placement, IPlacementSettings settings)
        {
            const float DOWN_RAY_DISTANCE = 30;
            const float ORIGIN_HEIGHT_OFFSET = 10;

            // The ray starts at a fixed y of 10 whatever the placement's height, and it runs 30
            // units, so it only finds surfaces between y 10 and -20.
            Vector3 origin = new Vector3(placement.Position.x, ORIGIN_HEIGHT_OFFSET, placement.Position.z);
            RaycastHit result;
            if (Physics.Raycast(origin, Vector3.down, out result, DOWN_RAY_DISTANCE, 1 << Layers.TERRAIN | 1 << Layers.TERRAIN_OBJECTS))
            {
                placement.Position.y = result.point.y + settings.Size.y / 2;
            }
        }
    }
}
