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
}
