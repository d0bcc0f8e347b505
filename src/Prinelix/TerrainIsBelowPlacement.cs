/*
 * Accepts a placement whose y is above the terrain height at that point, treating terrain as -100
 * when no world instance exists.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class TerrainIsBelowPlacement : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            return placement.Position.y > (Singleton<StrandedWorld>.Instance != null ? Singleton<StrandedWorld>.Instance.GetHeight(placement.Position) : -100);
        }

    }
}
