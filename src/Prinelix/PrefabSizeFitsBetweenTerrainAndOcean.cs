/*
 * Accepts a placement only if the terrain height there plus the object's height stays below a
 * water height of 0; with no world instance, terrain counts as -100.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class PrefabSizeFitsBetweenTerrainAndOcean : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            float waterHeight = 0;
            float terrainHeight = Singleton<StrandedWorld>.Instance != null ? Singleton<StrandedWorld>.Instance.GetHeight(placement.Position) : -100;
            return terrainHeight + settings.Size.y < waterHeight;
        }
    }
}
