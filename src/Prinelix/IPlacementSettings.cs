/*
 * Placement size plus minimum and maximum world height limits.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IPlacementSettings
    {
        Vector3 Size { get; }
        float MinimumWorldHeight { get; }
        float MaximumWorldHeight { get; }
    }
}
