/*
 * Base asset type for steps that adjust a placement in place through a ref parameter.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Prinelix
{
    public abstract class PlacementModifier : SerializedScriptableObject
    {
        public abstract void ModifyPlacement(ref Placement placement, IPlacementSettings settings);
    }
}
