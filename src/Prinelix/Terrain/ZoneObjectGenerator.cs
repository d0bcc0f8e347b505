namespace Prinelix.Terrain
{
	using SharpNeatLib.Maths;
	using UnityEngine;

	/// <summary>
	/// Samples a zone's terrain into the grid of points that ZoneLoader places objects on.
	/// </summary>
	public static class ZoneObjectGenerator
	{
		/// <summary>
		/// Points per side; one per heightmap sample of a 257 heightmap.
		/// </summary>
		private const int GRID_SIZE = 257;

		/// <summary>
		/// Grid steps per unit of soil noise, so soil patches are about 32 points (31 units) wide.
		/// </summary>
		private const float SOIL_NOISE_SCALE = 1f / 32f;

		/// <summary>
		/// Builds a 257 by 257 grid over the zone's terrain: x runs along world x and y along world
		/// z. Each point holds the world position of the ground, a rotation that stands an object on
		/// the ground, the slope in degrees, and a soil strength from 0 to 1. The soil map is noise
		/// whose offset comes from the seed, so the same seed gives the same soil.
		/// </summary>
		public static GenerationPoints[,] GenerateGridData(Zone zone, int seed)
		{
			UnityEngine.Terrain terrain = zone.Terrain;
			TerrainData terrainData = terrain.terrainData;
			Vector3 origin = terrain.transform.position;
			Vector3 size = terrainData.size;

			FastRandom random = new FastRandom(seed);
			float soilOffsetX = (float)random.NextDouble() * 10000f;
			float soilOffsetY = (float)random.NextDouble() * 10000f;

			GenerationPoints[,] points = new GenerationPoints[GRID_SIZE, GRID_SIZE];
			for (int x = 0; x < GRID_SIZE; x++)
			{
				for (int y = 0; y < GRID_SIZE; y++)
				{
					float u = x / (float)(GRID_SIZE - 1);
					float v = y / (float)(GRID_SIZE - 1);

					Vector3 position = origin + new Vector3(u * size.x, terrainData.GetInterpolatedHeight(u, v), v * size.z);
					Vector3 normal = terrainData.GetInterpolatedNormal(u, v);
					Quaternion rotation = Quaternion.FromToRotation(Vector3.up, normal);
					float steepness = Vector3.Angle(Vector3.up, normal);
					// Kept below 1 so that the default maximum strength of 1, which is exclusive,
					// takes every point.
					float soil = Mathf.Clamp(Mathf.PerlinNoise(soilOffsetX + x * SOIL_NOISE_SCALE, soilOffsetY + y * SOIL_NOISE_SCALE), 0f, 0.999f);

					points[x, y] = new GenerationPoints(position, rotation, false, steepness, soil);
				}
			}

			return points;
		}
	}
}
