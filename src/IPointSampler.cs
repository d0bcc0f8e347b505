/*
 * Try-pattern sampler: TryGetSample reports whether a Sample exists at a world position and writes
 * it to the out parameter.
 */
using UnityEngine;

public interface IPointSampler
{
	bool TryGetSample(Vector3 worldPosition, out Sample sample);
}
