/*
 * Rejects every placement in co-op mode unless the graphics preset is above HIGH; in any other
 * game mode every placement passes.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class CoopValidator : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            if (Game.Mode == GameMode.Coop)
            {
                return Options.GraphicsSettings.Preset.HigherThan(Quality_Preset.HIGH);
            }

            return true;
        }
    }
}
