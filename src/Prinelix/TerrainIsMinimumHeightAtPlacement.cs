/*
 * Accepts a placement where the terrain height exceeds the settings' minimum world height; with no
 * world instance, terrain counts as -100.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class TerrainIsMinimumHeightAtPlacement : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            float height = Singleton<StrandedWorld>.Instance != null ? Singleton<StrandedWorld>.Instance.GetHeight(placement.Position) : -100;
            return height > settings.MinimumWorldHeight;
        }

    }
}
