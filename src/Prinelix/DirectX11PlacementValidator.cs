/*
 * Accepts a placement only when the system reports DirectX 11 support and the graphics preset is
 * above MEDIUM; the position is ignored.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public class DirectX11PlacementValidator : PlacementValidator
    {
        public override bool ValidatePlacement(Placement placement, IPlacementSettings settings)
        {
            return SystemSpecs.CheckDirectX11Support() && Options.GraphicsSettings.Preset.HigherThan(Quality_Preset.MEDIUM);
        }
    }
}
