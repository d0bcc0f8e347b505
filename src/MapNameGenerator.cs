/*
 * Builds a map name from three keys, a prefix, a stem and a suffix, picked by a generator seeded
 * with the world seed plus an offset, so the same seed and offset give the same name.
 */
using System;

using Prinelix;
using Prinelix.Terrain;

public static class MapNameGenerator
{
	public static string GenerateRandomMapName( int seedEffect )
	{
		// Draws run in the order prefix, stem, suffix with exclusive upper bounds, which gives 8 ×
		// 10 × 6 = 480 combinations. The three keys are joined by single spaces.
		System.Random r = new System.Random ( StrandedWorld.WORLD_SEED + seedEffect );
		string str = string.Join( " ", new[]
		{
			Prefixes [ r.Next ( 0, Prefixes.Length ) ],
			Stems [ r.Next ( 0, Stems.Length ) ],
			Suffixes [ r.Next ( 0, Suffixes.Length ) ],
		});

		return str;
	}

	private static readonly string[] Prefixes = new string [ 8 ]
	{
		"MAP_NAME_PREFIX_1",
		"MAP_NAME_PREFIX_2",
		"MAP_NAME_PREFIX_3",
		"MAP_NAME_PREFIX_4",
		"MAP_NAME_PREFIX_5",
		"MAP_NAME_PREFIX_6",
		"MAP_NAME_PREFIX_7",
		"MAP_NAME_PREFIX_8"
	};

	private static readonly string[] Stems = new string [ 10 ]
	{
		"MAP_NAME_STEM_1",
		"MAP_NAME_STEM_2",
		"MAP_NAME_STEM_3",
		"MAP_NAME_STEM_4",
		"MAP_NAME_STEM_5",
		"MAP_NAME_STEM_6",
		"MAP_NAME_STEM_7",
		"MAP_NAME_STEM_8",
		"MAP_NAME_STEM_9",
		"MAP_NAME_STEM_10"
	};

	private static readonly string[] Suffixes = new string [ 6 ]
	{
		"MAP_NAME_SUFFIX_1",
		"MAP_NAME_SUFFIX_2",
		"MAP_NAME_SUFFIX_3",
		"MAP_NAME_SUFFIX_4",
		"MAP_NAME_SUFFIX_5",
		"MAP_NAME_SUFFIX_6"
	};
}
