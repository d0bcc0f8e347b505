using UnityEngine;

/// <summary>
/// A point found on a surface, with the surface normal there.
/// </summary>
public struct Sample
{
	public Vector3 Point;

	public Vector3 Normal;
}
