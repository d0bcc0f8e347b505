/*
 * Accepts a placement only where the terrain height is above -20; with no world instance, every
 * placement is rejected.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class TerrainIsIslandHeightAtPlacement : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            return Singleton<StrandedWorld>.Instance != null ? Singleton<StrandedWorld>.Instance.GetHeight(placement.Position) > -20 : false;
        }

    }
}
