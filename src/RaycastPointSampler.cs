using UnityEngine;

/// <summary>
/// Stores a ray direction, length and layer mask for point sampling.
/// </summary>
public class RaycastPointSampler : IPointSampler
{
	private readonly Vector3 _direction;

	private readonly float _length;

	private readonly int _mask;

	public RaycastPointSampler(Vector3 direction, float length, int mask)
	{
		_direction = direction;
		_length = length;
		_mask = mask;
	}

	/// <summary>
	/// Casts the stored ray from the point; false when it hits nothing on the mask.
	/// </summary>
	public bool TryGetSample(Vector3 worldPosition, out Sample sample)
	{
		sample = default(Sample);

		RaycastHit hit;
		if (!Physics.Raycast(worldPosition, _direction, out hit, _length, _mask))
		{
			return false;
		}

		sample.Point = hit.point;
		sample.Normal = hit.normal;
		return true;
	}
}
