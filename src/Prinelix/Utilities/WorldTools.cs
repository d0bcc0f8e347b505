using Prinelix.Terrain;
using UnityEngine;

namespace Prinelix.Utilities
{
	/// <summary>
	/// Procedural zones: the biome of a zone and its heightmap from a seed, and the textures the
	/// shore wave overlay reads from a terrain.
	/// </summary>
	/// <remarks>
	/// A heightmap sample h lies at h * ZONE_HEIGHTMAP_HEIGHT - TERRAIN_BASE_DEPTH metres from the
	/// sea surface (the terrain's base sits 100 m below it, as MapTools assumes), so the sea
	/// surface is at h = 100 / 150.
	/// </remarks>
	public static class WorldTools
	{
		private const float TERRAIN_BASE_DEPTH = 100f;

		/// <summary> Seabed from the sea surface down to this depth counts as shore. </summary>
		private const float SHORE_DEPTH = 10f;

		private static readonly Zone.BiomeType[] GENERATED_BIOMES =
		{
			Zone.BiomeType.DEEP_SEA,
			Zone.BiomeType.MEDIUM,
			Zone.BiomeType.SHALLOW,
			Zone.BiomeType.ISLAND,
			Zone.BiomeType.ISLAND_SMALL,
			Zone.BiomeType.ISLAND_ROCK
		};

		/// <summary>
		/// RANDOM becomes one of the generated biomes, picked by the seed (the same seed gives the
		/// same biome); any other biome is kept.
		/// </summary>
		public static Zone.BiomeType GenerateZoneBiome(Zone.BiomeType biome, int seed)
		{
			if (biome != Zone.BiomeType.RANDOM)
				return biome;

			System.Random random = new System.Random(seed);
			return GENERATED_BIOMES[random.Next(GENERATED_BIOMES.Length)];
		}

		/// <summary>
		/// A ZONE_HEIGHTMAP_SIZE square heightmap (values 0..1, indexed [z, x]) for the biome: a
		/// seabed at the biome's depth with Perlin noise and, for the island biomes, an island
		/// near the centre that rises above the sea. The same biome and seed give the same map.
		/// </summary>
		public static float[,] GenerateZoneHeightmap(Zone.BiomeType biome, int seed)
		{
			// seabed depth, island radius and peak (metres; no island when the radius is 0), noise
			float floor, radius, peak, noise;
			switch (biome)
			{
				case Zone.BiomeType.DEEP_SEA:     floor = -90f; radius = 0f;  peak = 0f;  noise = 4f; break;
				case Zone.BiomeType.SHALLOW:      floor = -15f; radius = 0f;  peak = 0f;  noise = 3f; break;
				case Zone.BiomeType.ISLAND:       floor = -30f; radius = 85f; peak = 18f; noise = 3f; break;
				case Zone.BiomeType.ISLAND_SMALL: floor = -25f; radius = 50f; peak = 8f;  noise = 2f; break;
				case Zone.BiomeType.ISLAND_ROCK:  floor = -35f; radius = 22f; peak = 14f; noise = 2f; break;
				default:                          floor = -45f; radius = 0f;  peak = 0f;  noise = 5f; break;
			}

			System.Random random = new System.Random(seed);
			float noiseOffsetX = random.Next(0, 10000);
			float noiseOffsetZ = random.Next(0, 10000);
			// The island centre is moved up to 15 m away from the zone's centre.
			float centreX = (float)(random.NextDouble() * 30.0 - 15.0);
			float centreZ = (float)(random.NextDouble() * 30.0 - 15.0);

			int size = StrandedWorld.ZONE_HEIGHTMAP_SIZE;
			float metresPerSample = StrandedWorld.ZONE_TERRAIN_SIZE / (size - 1);
			float[,] heights = new float[size, size];

			for (int z = 0; z < size; z++)
			{
				for (int x = 0; x < size; x++)
				{
					float worldX = x * metresPerSample - StrandedWorld.ZONE_TERRAIN_SIZE_HALF;
					float worldZ = z * metresPerSample - StrandedWorld.ZONE_TERRAIN_SIZE_HALF;

					float height = floor;
					if (radius > 0f)
					{
						float distance = Mathf.Sqrt(PrinelixMath.Sqr(worldX - centreX) + PrinelixMath.Sqr(worldZ - centreZ));
						if (distance < radius)
						{
							// Land: a dome from the shore up to the peak.
							height = peak * (1f - PrinelixMath.Sqr(distance / radius));
						}
						else
						{
							// Underwater slope from the shore down to the seabed over one radius.
							float t = Mathf.Clamp01((distance - radius) / radius);
							height = floor * t * t * (3f - 2f * t);
						}
					}

					// Two octaves of noise, about 60 m and 15 m wide.
					float n = Mathf.PerlinNoise(noiseOffsetX + worldX / 60f, noiseOffsetZ + worldZ / 60f) - 0.5f;
					n += 0.5f * (Mathf.PerlinNoise(noiseOffsetX + worldX / 15f, noiseOffsetZ + worldZ / 15f) - 0.5f);
					height += n * 2f * noise;

					heights[z, x] = Mathf.Clamp01((height + TERRAIN_BASE_DEPTH) / StrandedWorld.ZONE_HEIGHTMAP_HEIGHT);
				}
			}

			return heights;
		}

		/// <summary>
		/// A square texture of the terrain's heights: each pixel's grey is the sample (0..1),
		/// pixel (x, z) for sample [z, x].
		/// </summary>
		public static Texture2D CreateHeightMapTexture(TerrainData terrainData)
		{
			int resolution = terrainData.heightmapResolution;
			float[,] heights = terrainData.GetHeights(0, 0, resolution, resolution);

			Texture2D texture = new Texture2D(resolution, resolution, TextureFormat.ARGB32, false, true);
			for (int z = 0; z < resolution; z++)
			{
				for (int x = 0; x < resolution; x++)
				{
					float height = heights[z, x];
					texture.SetPixel(x, z, new Color(height, height, height, 1f));
				}
			}
			texture.Apply();
			return texture;
		}

		/// <summary>
		/// A square mask of the shore: 1 where the seabed meets the sea surface, fading to 0 at
		/// SHORE_DEPTH below it; 0 on land and in deeper water.
		/// </summary>
		public static Texture2D CreateShoreMaskTexture(TerrainData terrainData)
		{
			int resolution = terrainData.heightmapResolution;
			float[,] heights = terrainData.GetHeights(0, 0, resolution, resolution);

			Texture2D texture = new Texture2D(resolution, resolution, TextureFormat.ARGB32, false, true);
			for (int z = 0; z < resolution; z++)
			{
				for (int x = 0; x < resolution; x++)
				{
					float depth = TERRAIN_BASE_DEPTH - heights[z, x] * StrandedWorld.ZONE_HEIGHTMAP_HEIGHT;
					float shore = depth < 0f ? 0f : 1f - Mathf.Clamp01(depth / SHORE_DEPTH);
					texture.SetPixel(x, z, new Color(shore, shore, shore, 1f));
				}
			}
			texture.Apply();
			return texture;
		}
	}
}
