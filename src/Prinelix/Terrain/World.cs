/*
 * Keeps a 5×5 grid of maps as shared static state and builds, saves and loads it. CreateWorld
 * fills the grid by placing up to three default mission maps on randomly chosen cells and
 * generating the other cells procedurally from the world seed. ReplaceMap and
 * ReplaceMapWithProceduralMap then swap single cells. SaveWorld writes the seed file and one
 * folder per cell, named by its two grid indices as in "2_3". LoadWorld checks that layout before
 * it reads the seed and every cell's map into a fresh grid, and both sequences report through a
 * LoadingResult and stop at the first failing step.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Terrain
{
	public static class World
	{
		#region Members

			/// <summary>
			/// Flat cell indices (first index × 5 + second index) picked for missions by
			/// CreateMissionTiles and read by CreateWorld. The three entries are always distinct.
			/// </summary>
			private static int[] RandomNumbers = new int[3];
			/// <summary>
			/// Counts the mission maps placed so far and also serves as the next index into
			/// Maps.DefaultMapList. CreateWorld resets it to zero.
			/// </summary>
			private static int MissionIndex = 0;
			public const string WORLD_SEED_FILENAME = "Seed.sdd";
			public static readonly string WORLD_FOLDER_PATH = FilePath.WORLD_FOLDER;

			/// <summary>
			/// Indexed [first, second], where first × 5 + second is the flat index used for seeds
			/// and mission spots and "first_second" is the save folder name. CreateWorld and
			/// LoadWorldMaps each replace the whole array.
			/// </summary>
			private static Map[,] _mapList = new Map[5, 5];

			/// <summary>
			/// Returns the live array, so a caller writing into it changes the world grid directly.
			/// </summary>
			public static Map[,] MapList
			{
				get
				{
					return _mapList;
				}
			}

			/// <summary>
			/// Limits seed deserialization to int. Any other type name throws, and LoadWorldSeed
			/// turns that into a failed result.
			/// </summary>
			private sealed class SeedBinder : SerializationBinder
			{
				public override System.Type BindToType(string assemblyName, string typeName)
				{
					if (typeName == typeof(int).FullName)
					{
						return typeof(int);
					}

					throw new SerializationException("Unexpected type in world seed file: " + typeName);
				}
			}
		#endregion

		#region World And Maps Creation
			/// <summary>
			/// Creates the world root folder when it is absent. A failure comes back as a result
			/// carrying the exception text instead of being thrown.
			/// </summary>
			private static LoadingResult CreateWorldFolders()
			{
				try
				{
					if (!Directory.Exists(FilePath.WORLD_FOLDER))
					{
						Directory.CreateDirectory(FilePath.WORLD_FOLDER);
					}
				}
				catch (System.Exception error)
				{
					return new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_WORLD_DIR_NOT_FOUND", error.Message), Succeeded = false };
				}

				return new LoadingResult() { Succeeded = true };
			}

			/// <summary>
			/// Passes only if the seed file exists, the root has at least one subfolder, all 25
			/// "x_y" cell folders exist and every map subfolder inside them passes
			/// Maps.ValidateMapFolder. A cell folder with no map subfolders still passes.
			/// </summary>
			private static LoadingResult ValidateWorldFolders()
			{
				if (!CheckWorldSeedFileExists())
				{
					return new LoadingResult() { Message = "WORLD_MSG_SEED_FILE_MISSING", Succeeded = false };
				}

				try
				{
					if (Directory.GetDirectories(WORLD_FOLDER_PATH).Length == 0)
					{
						return new LoadingResult() { Message = "WORLD_MSG_EMPTY_WORLD_FOLDER", Succeeded = false };
					}
				}
				catch (System.Exception error)
				{
					return new LoadingResult() { Message = error.Message, Succeeded = false };
				}

				try
				{
					for (int x = 0; x < 5; x++)
					{
						for (int y = 0; y < 5; y++)
						{
							string mapFolderPath = PathTools.Combine(WORLD_FOLDER_PATH, x.ToString() + '_' + y.ToString());
							if (Directory.Exists(mapFolderPath))
							{
								string[] mapFolders = Directory.GetDirectories(mapFolderPath);
								foreach (string mapFolder in mapFolders)
								{
									string mapId = Path.GetFileName(mapFolder);
									string mapFolderToCheckPath = PathTools.Combine(mapFolderPath, mapId);

									if (!Maps.ValidateMapFolder(mapFolderToCheckPath, mapId))
									{
										return new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_MISSING_MAP_FOLDER", mapId), Succeeded = false };
									}
								}
							}
							else
							{
								// A single missing cell folder fails the whole check.
								return new LoadingResult() { Message = "WORLD_MSG_MISSING_WORLD_FOLDER", Succeeded = false };
							}
						}
					}
				}
				catch (System.Exception error)
				{
					return new LoadingResult() { Message = error.Message, Succeeded = false };
				}

				return new LoadingResult() { Succeeded = true };
			}

			/// <summary>
			/// Biome and heightmap both come from WORLD_SEED minus the given index, so the same
			/// seed always gives the same terrain for a cell. For example, seed 1000 at flat index
			/// 8 generates from 992, while the name generator gets 8 itself.
			/// </summary>
			private static Map CreateProceduralMap(int x, int y, int seed)
			{
				Map map = new Map();

				// zone generation
				Zone.BiomeType biome = WorldTools.GenerateZoneBiome(Zone.BiomeType.RANDOM, StrandedWorld.WORLD_SEED - seed);
				// The center cell overrides the random biome before the heightmap is generated, so
				// its terrain matches the island type.
				if (x == 2 && y == 2)
				{
					biome = Zone.BiomeType.ISLAND_SMALL;								// Il territorio centrale dell'atollo e' sempre un'isola
				}
				float[,] heightmap = WorldTools.GenerateZoneHeightmap(biome, StrandedWorld.WORLD_SEED - seed);

				map.EditorData = new MapEditorData()
				{
					Name = MapNameGenerator.GenerateRandomMapName(seed),
					Id = string.Format("{0}_{1}_{2}", "INTERNAL_PROCEDURAL", x, y),
					VersionNumber = 0,
					Biome = biome,
					Author = "Prinelix Team",
					Description = "MAP_DESC_PROCEDURAL"
				};
				map.ObjectData = new Serialization.Json.JObject();
				map.HeightmapData = heightmap;

				// The preview texture is drawn from the heightmap that was just generated.
				map.EditorData.SmallPreviewImage = MapTools.CreateHeightmapTexture(map.HeightmapData);

				return map;
			}

			/// <summary>
			/// Counts cells in the same row-major order as CreateWorld, so the replacement gets the
			/// same index, and therefore the same terrain, that the cell would have had at
			/// creation. If the map is not in the grid, nothing changes.
			/// </summary>
			public static void ReplaceMapWithProceduralMap(Map replaceMap)
			{
				int seedIndex = 0;
				for (int x = 0; x < 5; x++)
				{
					for (int y = 0; y < 5; y++)
					{
						if (_mapList[x, y] == replaceMap)
						{
							Map proceduralMap = CreateProceduralMap(x, y, seedIndex);
							_mapList[x, y] = proceduralMap;

							return;
						}

						seedIndex++;
					}
				}
			}

			/// <summary>
			/// Only the first matching cell is swapped. A map that matches no cell leaves the grid
			/// unchanged.
			/// </summary>
			public static void ReplaceMap(Map mapToReplace, Map replacingMap)
			{
				for (int x = 0; x < 5; x++)
				{
					for (int y = 0; y < 5; y++)
					{
						if (_mapList[x, y] == mapToReplace)
						{
							_mapList[x, y] = replacingMap;

							return;
						}
					}
				}
			}


			/// <summary>
			/// The candidates are the even flat indices from 0 to 24 except the center 12, which
			/// makes twelve. Each pick is removed from the list, so the three spots never repeat.
			/// For example, picking 4 places a mission at first index 0, second index 4.
			/// </summary>
			private static void CreateMissionTiles()
			{
				// Decide where to place the missions
				List<int> numbersOdd = new List<int>(25);

				for (int i = 0; i < 25; i++)
				{
					if (i != 12)			// Excluding center
					{
						if (i % 2 == 0)
						{
							numbersOdd.Add(i);
						}
					}
				}
				
				for (int i = 0; i < RandomNumbers.Length; i++)
				{
					// Unity's integer Range excludes its upper bound, so count is always a valid
					// list index.
					int count = UnityEngine.Random.Range(0, numbersOdd.Count);
					RandomNumbers[i] = numbersOdd[count];
					numbersOdd.RemoveAt(count);
				}
			}

			/// <summary>
			/// Mission spots must be picked before the loop because the loop reads RandomNumbers.
			/// </summary>
			public static void CreateWorld()
			{
				CreateMissionTiles();
				MissionIndex = 0;

				// The load result is ignored here. If there are still fewer default maps than
				// mission spots, the extra spots fall through to procedural maps.
				if (Maps.DefaultMapList.Count == 0)
				{
					LoadingResult loadingResult;
					Maps.LoadDefaultMaps(out loadingResult);
				}

				_mapList = new Map[5, 5];

				int indexY = 0;
				int seedIndex = 0;
				for (; indexY < 5; indexY++)
				{
					for (int indexX = 0; indexX < 5; indexX++)
					{
						bool spawnMission = false;
						// check if it's one of the random mission spots
						for (int i = 0; i < RandomNumbers.Length; i++)
						{
							if (seedIndex == RandomNumbers[i])
							{
								spawnMission = true;
								break;
							}
						}

						if (spawnMission && MissionIndex < Maps.DefaultMapList.Count)
						{
							Map mission = Maps.DefaultMapList[MissionIndex];

							_mapList[indexY, indexX] = mission;
							// A texture missing from Resources makes the cast yield null.
							mission.EditorData.SmallPreviewImage = Resources.Load("Icons/WorldMap_Icon_Mission") as Texture2D;
							MissionIndex++;
						}
						else // procedural map
						{
							Map newMap = CreateProceduralMap(indexY, indexX, seedIndex);

							_mapList[indexY, indexX] = newMap;
						}

						seedIndex++;
					}
				}
			}

			/// <summary>
			/// Runs folder creation, then the seed, then the maps. The first failing result is
			/// returned unchanged and later steps are skipped.
			/// </summary>
			public static LoadingResult SaveWorld()
			{
				LoadingResult loadingResult = CreateWorldFolders();
				if (!loadingResult.Succeeded)
				{
					return loadingResult;
				}

				loadingResult = SaveWorldSeed();
				if (!loadingResult.Succeeded)
				{
					return loadingResult;
				}

				loadingResult = SaveWorldMaps();
				if (!loadingResult.Succeeded)
				{
					return loadingResult;
				}

				return new LoadingResult() { Succeeded = true };
			}

			private static LoadingResult SaveWorldSeed()
			{
				try
				{
					string fileSeedPath = PathTools.Combine(FilePath.WORLD_FOLDER, WORLD_SEED_FILENAME);
					// FileMode.Create truncates an existing seed file before the new one is
					// written.
					using (FileStream fileStream = new FileStream(fileSeedPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						formatter.Serialize(fileStream, StrandedWorld.WORLD_SEED);
					}

					LoadingResult loadingResult = new LoadingResult() { Message = "WORLD_MSG_SUCCESS", Succeeded = true };
					return loadingResult;
				}
				catch (System.Exception error)
				{
					LoadingResult loadingResult = new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_ERROR_SAVING_WORLD_SEED", error.Message), Succeeded = false };

					Debug.LogError("World::SaveWorldSeed:: " + error.Message);

					return loadingResult;
				}
			}

			/// <summary>
			/// For each cell, this makes sure its folder exists, deletes the map subfolders already
			/// in it and saves the current map there, so each cell folder holds only the latest
			/// map. An exception stops the loop, and cells already written stay on disk.
			/// </summary>
			private static LoadingResult SaveWorldMaps()
			{
				try
				{
					for (int x = 0; x < 5; x++)
					{
						for (int y = 0; y < 5; y++)
						{
							string mapFolderPath = PathTools.Combine(WORLD_FOLDER_PATH, x.ToString() + '_' + y.ToString());

							// If we don't have the the Map directory we create it.
							if (!Directory.Exists(mapFolderPath))
							{
								Directory.CreateDirectory(mapFolderPath);
							}

							// Delete any existing map folder!
							string[] mapFolders = Directory.GetDirectories(mapFolderPath);
							Maps.DeleteMapFolder(mapFolders);

							Maps.SaveMap(_mapList[x, y], mapFolderPath);
						}
					}

					LoadingResult loadingResult = new LoadingResult() { Message = "WORLD_MSG_SUCCESS", Succeeded = true };
					return loadingResult;
				}
				catch (System.Exception error)
				{
					LoadingResult loadingResult = new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_ERROR_SAVING_WORLD", error.Message), Succeeded = false };

					Debug.LogError("World::SaveWorldMaps:: " + error.Message);

					return loadingResult;
				}
			}
		#endregion

		#region World Loading
			/// <summary>
			/// A validation failure wraps the inner message under the structure-error key. Seed and
			/// map failures are returned as they are.
			/// </summary>
			public static LoadingResult LoadWorld()
			{
				// Validate World Folders
				LoadingResult loadingResult = ValidateWorldFolders();
				if (loadingResult.Succeeded)
				{
					// Load World seed
					loadingResult = LoadWorldSeed();
					if (!loadingResult.Succeeded)
					{
						return loadingResult;
					}

					// Load Maps
					loadingResult = LoadWorldMaps();
					if (!loadingResult.Succeeded)
					{
						return loadingResult;
					}
					else
					{
						return new LoadingResult() { Succeeded = true };
					}
				}
				else
				{
					LoadingResult localLoadingResult = new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_ERROR_VALIDATING_WORLD_STRUCTURE", loadingResult.Message), Succeeded = false };

					Debug.LogError("World::LoadWorld:: " + loadingResult.Message);

					return localLoadingResult;
				}
			}

			public static bool CheckWorldSeedFileExists()
			{
				return File.Exists(PathTools.Combine(FilePath.WORLD_FOLDER, WORLD_SEED_FILENAME));
			}

			private static LoadingResult LoadWorldSeed()
			{
				try
				{
					string fileSeedPath = PathTools.Combine(FilePath.WORLD_FOLDER, WORLD_SEED_FILENAME);
					using (FileStream fileStream = new FileStream(fileSeedPath, FileMode.Open, FileAccess.Read))
					{
						BinaryFormatter converter = new BinaryFormatter();
						converter.Binder = new SeedBinder();
						// The binder makes Deserialize reject any non-int payload before the cast
						// runs.
						int worldSeed = (int)converter.Deserialize(fileStream);
						StrandedWorld.SetWorldSeed(worldSeed.ToString());
					}

					LoadingResult loadingResult = new LoadingResult() { Message = "WORLD_MSG_SUCCESS", Succeeded = true };

					Debug.Log("World::LoadWorldSeed:: Success.");

					return loadingResult;
				}
				catch (System.Exception error)
				{
					LoadingResult loadingResult = new LoadingResult() { Message = string.Format("{0} {1}", "WORLD_MSG_ERROR_LOADING_WORLD_SEED", error.Message), Succeeded = false };

					Debug.LogError("World::LoadWorldSeed:: " + error.Message);

					return loadingResult;
				}
			}

			/// <summary>
			/// The grid is cleared first, so a cell whose folder holds no loadable map stays null.
			/// If a cell holds several map subfolders, the last one loaded wins.
			/// </summary>
			private static LoadingResult LoadWorldMaps()
			{
				LoadingResult loadingResult = new LoadingResult() { Succeeded = true };

				try
				{
					_mapList = new Map[5, 5];

					for (int x = 0; x < 5; x++)
					{
						for (int y = 0; y < 5; y++)
						{
							string mapFolderPath = PathTools.Combine(WORLD_FOLDER_PATH, x.ToString() + '_' + y.ToString());

							// A missing cell folder throws here and lands in the outer catch,
							// which fails the whole load.
							string[] mapFolders = Directory.GetDirectories(mapFolderPath);
							foreach (string mapFolder in mapFolders)
							{
								string mapId = Path.GetFileName(mapFolder);
								string mapFolderToLoadPath = PathTools.Combine(mapFolderPath, mapId);

								try
								{
									Map map = Maps.LoadMap(mapFolderToLoadPath, mapId, true);
									_mapList[x, y] = map;
								}
								catch (VersionException error)
								{
									// A version mismatch aborts the whole load at once and drops
									// any messages gathered so far.
									loadingResult.Message = "WORLD_MSG_MAP_VERSION_EXCEPTION";
									loadingResult.Succeeded = false;

									Debug.LogError("World::LoadWorldMaps:: " + error.Message);

									return loadingResult;
								}
								catch (System.Exception error)
								{
									// Continue world loading!
									loadingResult.Message += string.Format("{0} {1}\n\n{2}", "WORLD_MSG_ERROR_LOADING_MAP", mapId, error.Message);
									// Other map errors append to the message and loading
									// continues. Every broken map is reported in one result while
									// the rest still load.
									loadingResult.Succeeded = false;

									Debug.LogError("World::LoadWorldMaps:: " + error.Message);
								}
							}
						}
					}

					// first check.
					if (loadingResult.Succeeded)
					{
						// Only an error-free run gets the success message; otherwise the
						// accumulated error messages are kept.
						loadingResult.Message = "WORLD_MSG_SUCCESS";
						Debug.Log("World::LoadWorldMaps:: Success.");
					}

					return loadingResult;
				}
				catch (System.Exception error)
				{
					loadingResult.Message = string.Format("{0} {1}", "WORLD_MSG_ERROR_LOADING_WORLD_MAPS", error.Message);
					loadingResult.Succeeded = false;

					Debug.LogError("World::LoadWorldMaps:: " + error.Message);

					return loadingResult;
				}
			}

            // http://answers.unity3d.com/questions/425833/importing-heightmap-from-raw-16-bit.html
            public static float[,] ImportHeightmapFromRawFile(string path)
            {
                // Reads a 257 × 257 grid of 16-bit samples, which is 66049 points stored in 132098
                // bytes.
                int numXPoints = 257;
                int numYPoints = 257;

                float[,] zHxW = new float[numXPoints, numYPoints];

                // read the binary data
                int numPointsOnHeightmap = 66049;
                int numPointsOnHeightmap16bit = numPointsOnHeightmap * 2;
                byte[] heightmap16bit = new byte[numPointsOnHeightmap16bit];
                try
                {
                    using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            // If the file is shorter than the buffer, the unread tail keeps its
                            // zero value.
                            fileStream.Read(heightmap16bit, 0, numPointsOnHeightmap16bit);
                        }
                        catch (System.ArgumentException)
                        {
                            throw new System.Exception("Error raw heightmap import.");
                        }

                    }
                }
                catch (System.Exception error)
                {
                    // A failure to open or read is logged, and the all-zero grid is returned
                    // instead of an exception.
                    Debug.LogError("World::ImportHeightmapFromRawFile::\n\n" + error.Message);
                    return zHxW;
                }

                int i = 0;
                for (int z = 0; z < numXPoints; z++)
                {
                    for (int x = 0; x < numYPoints; x++)
                    {
                        float currHeight;
                        // C# evaluates operands left to right, so the first byte is the low byte.
                        // For example, bytes 52 and 18 give 52 + 18 × 256 = 4660.
                        currHeight = heightmap16bit[i++] + heightmap16bit[i++] * 256;
                        // Rows are stored flipped, so file row 0 lands in array row 256. Dividing
                        // by 65535 scales heights to 0–1, which turns 4660 into about 0.0711.
                        zHxW[numXPoints - z - 1, x] = (float)currHeight / 65535.0f;
                    }
                }

                return zHxW;
            }
        #endregion
    }
}
