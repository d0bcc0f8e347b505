/*
 * Holds one terrain grid sample, which the zone loader filters by height, soil and steepness, and
 * marks occupied when it places objects.
 */
namespace Prinelix.Terrain
{
	using UnityEngine;

	public class GenerationPoints
	{
		public Vector3 Position;
		public Quaternion Rotation;

		/// <summary>
		/// Set during generation so that later placements with occupyPoint skip this point.
		/// </summary>
		public bool Occupied;
		public float steepNess;
		public float Soilmap;


		public GenerationPoints(Vector3 pos, Quaternion rot, bool occupied, float steepness, float soilmap)
		{
			Position = pos;
			Rotation = rot;
			Occupied = occupied;
			steepNess = steepness;
			Soilmap = soilmap;
		}
	}
}
