using UnityEngine;

/// <summary>
/// Samples the ground of the world's zone terrains straight below or above a point.
/// </summary>
public class TerrainPointSampler : IPointSampler
{
	/// <summary>
	/// False where no loaded zone with a terrain lies under the point.
	/// </summary>
	public bool TryGetSample(Vector3 worldPosition, out Sample sample)
	{
		sample = default(Sample);

		Zone zone = StrandedWorld.GetZone(worldPosition);
		if (zone == null || zone.Terrain == null)
		{
			return false;
		}

		sample.Point = StrandedWorld.Instance.GetPoint(worldPosition);
		sample.Normal = StrandedWorld.Instance.GetNormal(worldPosition);
		return true;
	}
}
