namespace Prinelix.Terrain
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using Prinelix.Rendering;
	using Prinelix.Serialization;
	using Prinelix.Serialization.Json;
	using Prinelix.Utilities;
	using MEC;
	using SharpNeatLib.Maths;
	using UnityEngine;
	using Debug = UnityEngine.Debug;

	/// <summary>
	/// Builds zone contents two ways: generation records placements from the terrain grid and later
	/// instantiates them, and loading rebuilds saved objects from JSON. Both spread their work over
	/// frames through ProcessCollection_Sequence.
	/// </summary>
	public class ZoneLoader : ILoader
	{

		//---------------------------------------------------------------------
		// TYPES
		//---------------------------------------------------------------------

		public enum EObjectProcessingMode
		{
			/// <summary>
			/// Stepped sets the per-frame step floor at 4. Faster sets it at 200, so small
			/// collections finish in one frame.
			/// </summary>
			Stepped,
			Faster
		}


		/// <summary>
		/// Receives each chosen placement. GenerateZone passes GenerateObject, which records the
		/// placement rather than instantiating it.
		/// </summary>
		public delegate void GenerationCallback(IGenerationObject obj, Vector3 position, Quaternion rotation, Zone zone);
		public delegate void ProcessCollectionCallback<in T>(T obj, Zone zone);


		//---------------------------------------------------------------------
		// CONSTS
		//---------------------------------------------------------------------

		private const int MIN_PROCESSING_STEPS_PER_FRAME = 4;
		private const int MAX_PROCESSING_STEPS_PER_FRAME = 200;
		private const int INDEX_SIZE = 256;


		//---------------------------------------------------------------------
		// MEMBERS
		//---------------------------------------------------------------------

		private List<System.Action> _internalDeferredLoading = new List<System.Action>();
		private List<System.Action> _deferredLoading = new List<System.Action>();
		private List<System.Action> _postLoading = new List<System.Action>();
		private List<System.Action> _physicalLoading = new List<System.Action>();

		/// <summary>
		/// Shared by CreateZone and GenerateZone, so either one stops the other from starting.
		/// </summary>
		private bool _isGenerating;
		/// <summary>
		/// Next temporary spot for a loaded prefab, used until its saved transform is applied.
		/// </summary>
		private Vector3 _position;
		/// <summary>
		/// Divisor for the player distance in GetProcessingSteps. Each sequence sets it.
		/// </summary>
		private int _processes;

		/// <summary>
		/// for our random numbers.
		/// </summary>
		private FastRandom _random = new FastRandom();

		//---------------------------------------------------------------------
		// ILOADER
		//---------------------------------------------------------------------

		public IList<System.Action> DeferredLoading
		{
			get
			{
				return _deferredLoading;
			}
		}

		public IList<System.Action> PostLoading
		{
			get
			{
				return _postLoading;
			}
		}

		public IList<System.Action> PhysicalLoading
		{
			get
			{
				return _physicalLoading;
			}
		}

		public bool IsGenerating
		{
			get
			{
				return _isGenerating;
			}
		}

		public bool IsLoading { get; set; }

		// for our random number generations.
		public FastRandom Random
		{
			get
			{
				return _random;
			}
		}

		public EObjectProcessingMode ObjectProcessingMode { get; set; }

		//---------------------------------------------------------------------
		// MEMBERS
		//---------------------------------------------------------------------

		public event System.Action<Zone> CreatedZone;
		public event System.Action<Zone> LoadedZone;

		//---------------------------------------------------------------------
		// MONOBEHAVIOUR
		//---------------------------------------------------------------------

		private void OnDestroy()
		{
			CreatedZone = null;
			LoadedZone = null;
		}

		//---------------------------------------------------------------------
		// LOADING
		//---------------------------------------------------------------------

		public float LoadZone_Async(Zone zone, JObject data)
		{
			return Timing.WaitUntilDone(LoadZone(zone, data));
		}

		public CoroutineHandle LoadZone(Zone zone, JObject data)
		{
			return Timing.RunCoroutine(LoadZone_Sequence(zone, data));
		}

		private IEnumerator<float> LoadZone_Sequence(Zone zone, JObject data)
		{
			Stopwatch timer = Stopwatch.StartNew();
			// Restored at the end, so a nested load leaves the outer loader current.
			ILoader previousLoader = LevelLoader.CurrentLoader;

			LevelLoader.Instance.LoadingZones.Add(zone);
			// CreateLoadedPrefab fills this during the load, and the end of the load clears it
			// again.
			LevelLoader.Instance.HashCodes.Clear();
			LevelLoader.CurrentLoader = this;
			LevelLoader.CurrentLoader.IsLoading = true;

			// Every load restarts the temporary spots at height 5000.
			ResetTemporaryLoadingPosition();

			zone.Loading = true;
			zone.Enter();

			JObject attributesData = data.GetField("Attributes");
			if (attributesData != null)
			{
				SavingUtilities.Load(zone.Attributes, attributesData);
			}

			// Make sure 'Zone' has been entirely loaded before 'deferring'.
			// To do so we need to first check if children want to defer.
			// Then invoke/process any deferrals BEFORE moving on to the next child.
			_processes = 4;


			// Process stored prefabs
			JObject zoneSavedObjectData = data.GetField("Objects");
			// A _processes of 4, against generation's 1, shrinks the scaled distance, so loading
			// takes more steps per frame at the same range. A missing Objects field only logs, and
			// the zone still finishes loading.
			if (zoneSavedObjectData != null && !zoneSavedObjectData.IsNull())
			{
				// Creating the objects fills _internalDeferredLoading. This must finish before
				// that list is processed below, because a List cannot grow while it is being
				// enumerated.
				yield return ProcessCollection_Async(zoneSavedObjectData.Children, CreateLoadedPrefab, zone);
			}
			else
			{
				Debug.LogError("ZoneLoader::LoadZoneAsync:: Zone [" + zone.ZoneName + "] [Objects] field is null or empty.");
			}

			yield return 0.0f;


			yield return 0.0f;




			// Process deferrals
			yield return ProcessCollection_Async(_internalDeferredLoading, InvokeCallback, zone);

			// Process deferred
			yield return ProcessCollection_Async(_deferredLoading, InvokeCallback, zone);

			// Process post actions.
			yield return ProcessCollection_Async(_postLoading, InvokeCallback, zone);

			// Physical actions all run in this frame, unstepped, and only after the post actions.
			for (int i = 0; i < _physicalLoading.Count; i++)
			{
				System.Action action = _physicalLoading[i];
				action.ExecuteDeferredAction();
			}

			zone.Loading = false;
			zone.Loaded = true;

			// LoadedZone fires before HasVisited is set, so handlers still see a first visit as
			// unvisited.
			if (LoadedZone != null)
			{
				LoadedZone(zone);
			}

			zone.HasVisited = true;

			// Clearing the queues lets the next load start with them empty.
			_internalDeferredLoading.Clear();
			_deferredLoading.Clear();
			_postLoading.Clear();
			_physicalLoading.Clear();

			LevelLoader.CurrentLoader.IsLoading = false;
			LevelLoader.CurrentLoader = previousLoader;

			LevelLoader.Instance.HashCodes.Clear();
			LevelLoader.Instance.LoadingZones.Remove(zone);

			timer.Stop();
		}

		//---------------------------------------------------------------------
		// GENERATION (ASYNC)
		//---------------------------------------------------------------------

		public bool CreateZone(Zone zone)
		{
			// A false return means nothing was started.
			if (_isGenerating)
			{
				return false;
			}

			// Starts the coroutine and returns without waiting. The objects are built over later
			// frames.
			CreateZoneObjects(zone);

			return true;
		}

		public float CreateZoneObjects_Async(Zone zone, int seed)
		{
			return Timing.WaitUntilDone(CreateZoneObjects(zone));
		}

		private CoroutineHandle CreateZoneObjects(Zone zone)
		{
			return Timing.RunCoroutine(CreateZoneObjects_Sequence(zone));
		}

		private IEnumerator<float> CreateZoneObjects_Sequence(Zone zone)
		{
			_isGenerating = true;

			zone.Loading = true;
			zone.Enter();

			// 'Zone' objects
			_processes = 1;

			// Instantiates the records made by GenerateZone. With _processes at 1, the distance is
			// not scaled down.
			yield return ProcessCollection_Async(zone.GeneratedObjects, CreateGeneratedPrefab, zone);

			zone.Loading = false;
			zone.Loaded = true;

			if (CreatedZone != null)
			{
				CreatedZone(zone);
			}

			zone.HasVisited = true;
			_isGenerating = false;
		}

		//---------------------------------------------------------------------
		// GENERATION (SYNC)
		//---------------------------------------------------------------------

		public bool GenerateZone(Zone zone)
		{
			if (_isGenerating)
			{
				return false;
			}

			// Runs in one call and yields no frames. It only records placements into
			// zone.GeneratedObjects.
			_isGenerating = true;

			GenerateObjects(zone, GenerateObject);

			zone.Discovered = true;
			_isGenerating = false;

			return true;
		}

		private void GenerateObjects(Zone zone, GenerationCallback generationCallback)
		{
			// The grid must exist before any placement reads it. Clearing drops the records of an
			// earlier generation.
			zone.GenerateGridData();
			zone.GeneratedObjects.Clear();

			ZoneObjects sheltersGeneration = Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.SheltersGeneration;

			// The shelter goes first, so the points it occupies block later groups that use
			// occupyPoint.
			if (zone.HasShelter)
			{
				GenerateShelter(sheltersGeneration, zone, generationCallback);
			}

			// Generate based on biome type.
			for (int i = 0; i < Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.BiomeGeneration.Count; i++)
			{
				BiomeCategory objectType = Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.BiomeGeneration[i];
				// Biome 0 entries apply to every zone.
				if (objectType.Biome == zone.Biome || objectType.Biome == 0)
				{
					for (int j = 0; j < objectType.ProceduralObjects.Count; j++)
					{
						ZoneObjects objects = objectType.ProceduralObjects[j];
						switch (objects.generationType)
						{
							case ZoneGenerationType.Position:
								GenerateProceduralObjectsPosition(objects, zone, generationCallback);
								break;
							case ZoneGenerationType.Procedural:
								GenerateProceduralObjectsProcedural(objects, zone, generationCallback);
								break;
						}
					}
				}
			}

			// Generate the general objects on island biomes.
			if (zone.Biome == Zone.BiomeType.ISLAND || zone.Biome == Zone.BiomeType.ISLAND_SMALL)
			{
				// General object categories apply only on the two island biomes.
				for (int i = 0; i < Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.ObjectGeneration.Count; i++)
				{
					ObjectCategory objectType = Singleton<StrandedWorld>.Instance.ProceduralObjectsManager.ObjectGeneration[i];
					for (int j = 0; j < objectType.ProceduralObjects.Count; j++)
					{
						ZoneObjects objects = objectType.ProceduralObjects[j];
						switch (objects.generationType)
						{
							case ZoneGenerationType.Position:
								GenerateProceduralObjectsPosition(objects, zone, generationCallback);
								break;
							case ZoneGenerationType.Procedural:
								GenerateProceduralObjectsProcedural(objects, zone, generationCallback);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Places objects at one fixed offset from the zone origin with no rotation. Each of
		/// maxObjectCount tries succeeds with spawnChance percent, so copies can share one spot.
		/// For example, a max of 3 at 50 gives 0 to 3 copies.
		/// </summary>
		private void GenerateProceduralObjectsPosition(ZoneObjects zoneObjects, Zone zone, GenerationCallback generationCallback)
		{
			// do a small task to make sure we are getting objects to place.
			if (zoneObjects.Objects == null || zoneObjects.Objects.Length == 0)
			{
				Debug.LogError("ZoneObjectGenerator::GenerateProceduralObjectsPosition:: Objects to generate was null or empty.");
				return;
			}

			// we use the worldseed minus the zone seed to allow different seeding between zones (mapseed)
			_random.Reinitialise(StrandedWorld.WORLD_SEED - zone.Seed);

			// Reseeding per group makes each group replay the zone's sequence, so the same zone
			// always gets the same layout. Rarities are weights, for example 50 + 30 + 20 = 100.
			float totalRarity = 0f;
			if (zoneObjects.Objects.Length > 0)
			{
				for (int i = 0; i < zoneObjects.Objects.Length; i++)
				{
					ZoneObject obj = zoneObjects.Objects[i];
					totalRarity += obj.Rarity;
				}
			}

			// This check comes after reseeding, so skipping a group consumes no draws.
			if (zone.IsStartingIsland && !zoneObjects.spawnOnStartingIsland)
			{
				return;
			}

			for (int i = 0; i < zoneObjects.maxObjectCount; i++)
			{
				// spawnChance is a percent: 25 passes when the draw is below 0.25.
				float prob = ((float)_random.NextDouble());

				// we just stop the method to optimise speed here.
				// Does the proceduraL object have the right chance to spwan on this item?
				if (prob < zoneObjects.spawnChance / 100f)
				{
					// Select random object to spawn.
					int index = 0;
					if (zoneObjects.Objects.Length > 0)
					{
						// pick a random location between 0 and the total rarity.
						float randomItem = (float)_random.NextDouble() * totalRarity;

						// subtract our rarity
						for (int j = 0; j < zoneObjects.Objects.Length; j++)
						{
							// Walks the weights. With 50, 30, 20 and a draw of 65, the draw passes
							// 50 with 15 left and lands in the second entry. If no weight catches
							// the draw, as when all are zero, index stays 0.
							if (randomItem < zoneObjects.Objects[j].Rarity)
							{
								index = j;
								break;
							}
							else
							{
								randomItem -= zoneObjects.Objects[j].Rarity;
							}
						}
					}

					// Position
					Vector3 position = zone.WorldPosition + zoneObjects.manualPosition;
					Quaternion rotation = Quaternion.identity;
					IGenerationObject obj = zoneObjects.Objects[index].Obj;

					// Generate the object based on the position.
					// Instantiate the object. Also give the zonegeneration as reference as this is the one calling this, so the spawn can be saved for later use.
					generationCallback(obj, position, rotation, zone);
				}
			}
		}


		/// <summary>
		/// Instantiate procedural objects based on grid positions.
		/// </summary>
		private void GenerateProceduralObjectsProcedural(ZoneObjects zoneObjects, Zone zone, GenerationCallback generationCallback)
		{
			// do a small task to make sure we are getting objects to place.
			if (zoneObjects.Objects == null || zoneObjects.Objects.Length == 0)
			{
				Debug.LogError("ZoneLoader::GenerateProceduralObjectsProcedural:: Objects to generate was null or empty.");
				return;
			}

			// we use the worldseed minus the zone seed to allow different seeding between zones (mapseed)
			_random.Reinitialise(StrandedWorld.WORLD_SEED - zone.Seed);

			// Same reseed as the position mode. Adding or reordering draws changes the layout of
			// existing zones.
			float totalRarity = 0f;
			if (zoneObjects.Objects.Length > 0)
			{
				for (int i = 0; i < zoneObjects.Objects.Length; i++)
				{
					ZoneObject obj = zoneObjects.Objects[i];
					totalRarity += obj.Rarity;
				}
			}

			if (zone.IsStartingIsland && !zoneObjects.spawnOnStartingIsland)
			{
				return;
			}


			// Each unit is equal to a threshold in the terrain.
			int detailsUnit = zoneObjects.detailAmountFactor;
			// detailAmountFactor is the grid stride and must be at least 1, since zero never
			// advances. With 4, x and y take 0, 4 ... 248, giving 63 points a side, because the
			// bound 256 - 4 excludes 252.
			int count = 0;

			// Loop through the objects for the flora.
			for (int x = 0; x < INDEX_SIZE - detailsUnit; x += detailsUnit)
			{
				for (int y = 0; y < INDEX_SIZE - detailsUnit; y += detailsUnit)
				{

					// count grows only when maxObjectCount is non-zero, so a max of 0 returns here
					// before anything is placed.
					if (count >= zoneObjects.maxObjectCount)
					{
						return;
					}
					// Grid data: position, storage, soil.
					GenerationPoints gridData = zone.GenerationPoints[x, y];

					// A draw is taken for every visited point, placed or not, so the sequence
					// depends on the grid walk.
					float prob = ((float)_random.NextDouble());
					// we just stop the method to optimise speed here.
					// Does the proceduraL object have the right chance to spwan on this item?
					if (prob < zoneObjects.spawnChance / 100f)
					{
						// Occupy point logic.
						if ((zoneObjects.occupyPoint && !gridData.Occupied) || !zoneObjects.occupyPoint)
						{
							// Height and soil include their min and exclude their max. Steepness
							// must lie strictly between its bounds.
							if (gridData.Position.y >= zoneObjects.minHeight && gridData.Position.y < zoneObjects.maxHeight && gridData.Soilmap >= zoneObjects.minStrength && gridData.Soilmap < zoneObjects.maxStrength && gridData.steepNess < zoneObjects.maxSteepness && gridData.steepNess > zoneObjects.minSteepness)
							{
								// Select random object to spawn.
								int index = 0;
								if (zoneObjects.Objects.Length > 0)
								{
									// pick a random location between 0 and the total rarity.
									float randomItem = (float)_random.NextDouble() * totalRarity;

									// subtract our rarity
									for (int i = 0; i < zoneObjects.Objects.Length; i++)
									{
										if (randomItem < zoneObjects.Objects[i].Rarity)
										{
											index = i;
											break;
										}
										else
										{
											randomItem -= zoneObjects.Objects[i].Rarity;
										}
									}
								}

								// Offsets move in centimetre steps: a min of 0.5 and a max of 1.25
								// give Next(50, 125) / 100. The casts truncate, so 0.257 becomes
								// 25.
								Vector3 randomOffsetPosition = new Vector3(
								_random.Next((int)(zoneObjects.minPositionOffset.x * 100f), (int)(zoneObjects.maxPositionOffset.x * 100f)) / 100f,
								_random.Next((int)(zoneObjects.minPositionOffset.y * 100f), (int)(zoneObjects.maxPositionOffset.y * 100f)) / 100f,
								_random.Next((int)(zoneObjects.minPositionOffset.z * 100f), (int)(zoneObjects.maxPositionOffset.z * 100f)) / 100f);

								// Position
								Vector3 position = gridData.Position + zoneObjects.offsetPosition + randomOffsetPosition;
								Quaternion rotation = Quaternion.identity;
								if (zoneObjects.terrainSnap)
								{
									// A TerrainSnapBias of 0 keeps the object upright, and 1 takes
									// the point's full ground rotation.
									rotation = Quaternion.Lerp(Quaternion.identity, gridData.Rotation, zoneObjects.TerrainSnapBias);
								}

								// Random rotation checks.
								int randomRotationY = _random.Next(0, 360);
								// The yaw is drawn even when unused, which keeps later draws
								// aligned. Multiplying after the snap turns the object about its
								// tilted up axis.
								if (zoneObjects.randomRotation)
								{
									rotation = zoneObjects.terrainSnap ? rotation * Quaternion.Euler(Vector3.up * randomRotationY) : Quaternion.Euler(Vector3.up * randomRotationY);
								}
								else if (zoneObjects.randomFullRotation)
								{
									int randomRotationX = _random.Next(0, 360);
									int randomRotationZ = _random.Next(0, 360);
									rotation = zoneObjects.terrainSnap ? rotation * Quaternion.Euler(new Vector3(randomRotationX, randomRotationY, randomRotationZ)) : Quaternion.Euler(new Vector3(randomRotationX, randomRotationY, randomRotationZ));
								}

								// Occupy the point if we have to.
								if (zoneObjects.occupyPoint)
								{
									// GenerationPoints is a class, so this marks the grid entry
									// itself.
									gridData.Occupied = true;
								}
								IGenerationObject obj = zoneObjects.Objects[index].Obj;
								// Generate the object based on the position.
								// Instantiate the object. Also give the zonegeneration as reference as this is the one calling this, so the spawn can be saved for later use.
								generationCallback(obj, position, rotation, zone);
								if (zoneObjects.maxObjectCount != 0)
								{
									count++;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Places at most one shelter, the Objects entry at zone.ShelterType, with no rarity pick.
		/// It does not reseed _random, so its draws continue from the generator's current state.
		/// </summary>
		private void GenerateShelter(ZoneObjects zoneObjects, Zone zone, GenerationCallback generationCallback)
		{
			if (zone.HasShelter)
			{
				int index = zone.ShelterType;
				UnityEngine.Debug.Log(">>Generating shelter type : " + zoneObjects.Objects[index].Obj.gameObject.name + ", on Zone :" + zone.ZoneName);
				// Each unit is equal to a threshold in the terrain.
				int detailsUnit = zoneObjects.detailAmountFactor;
				int count = 0;
				// Loop through the objects for the flora.
				int skipLine = (index == 7) ? 8 : (int)Mathf.Sqrt(zoneObjects.detailAmountFactor);
				// skipLine is the half-width of the square that must be free: 8 for shelter type
				// 7, otherwise the truncated root of detailAmountFactor, so 16 gives 4.
				int squareSize = 257;
				int modulo = 100;
				// The 257 by 257 grid has 66049 points. Split into 100 strides, it leaves 49 over.
				int overspill = squareSize * squareSize % modulo;
				int count2 = 0;
				int pos = 0;
				int max = ((squareSize * squareSize) / modulo) + ((squareSize * squareSize % modulo) > 0 ? 1 : 0);
				// count ends the walk after the first placed shelter.
				while ((count2 < squareSize * squareSize) && count < 1)
				{
					pos = 0;
					// Visits each stride start in turn, then steps one further into each. count2
					// of 3 gives x 3 and y 0, so pos = 3 * 661 = 1983, which is row 7, column 184.
					int x = count2 % modulo;
					int y = count2 / modulo;
					count2++;
					for (int n = 0; n < x; n++)
					{
						if (n < overspill)
						{
							pos += ((squareSize * squareSize) / modulo) + 1;
						}
						else
						{
							pos += (squareSize * squareSize) / detailsUnit;
						}
					}
					pos += y;
					// Strides past the overspill use detailsUnit, so pos can run beyond the grid.
					// Such positions are skipped.
					if (pos >= squareSize * squareSize)
					{
						continue;
					}
					int xx = pos / squareSize;
					int yy = pos % squareSize;
					// The last row and column, index 256, are never used.
					if (xx >= squareSize - 1 || yy >= squareSize - 1)
					{
						continue;
					}
					// we just stop the method to optimise speed here.
					// Does the proceduraL object have the right chance to spwan on this item?
					float prob = ((float)_random.NextDouble());
					if (prob < zoneObjects.spawnChance / 100f)
					{
						// Grid data: position, storage, soil.
						GenerationPoints gridData = zone.GenerationPoints[xx, yy];

						bool canSpawn = true;
						// Any occupied point within skipLine of the candidate blocks it. Points
						// off the grid are ignored.
						for (int i = xx - skipLine; i <= xx + skipLine; i++)
						{
							if (i < 0 || i >= squareSize - 1)
							{
								continue;
							}
							for (int j = yy - skipLine; j <= yy + skipLine; j++)
							{
								if (j < 0 || j >= squareSize - 1)
								{
									continue;
								}
								if (zone.GenerationPoints[i, j].Occupied)
								{
									canSpawn = false;
								}
							}
						}
						if (canSpawn)
						{
							// Occupy point logic.
							if ((zoneObjects.occupyPoint && !gridData.Occupied) || !zoneObjects.occupyPoint)
							{
								if (gridData.Position.y >= zoneObjects.minHeight && gridData.Position.y < zoneObjects.maxHeight && gridData.Soilmap >= zoneObjects.minStrength && gridData.Soilmap < zoneObjects.maxStrength && gridData.steepNess < zoneObjects.maxSteepness && gridData.steepNess > zoneObjects.minSteepness)
								{

									Vector3 randomOffsetPosition = new Vector3(
									_random.Next((int)(zoneObjects.minPositionOffset.x * 100f), (int)(zoneObjects.maxPositionOffset.x * 100f)) / 100f,
									_random.Next((int)(zoneObjects.minPositionOffset.y * 100f), (int)(zoneObjects.maxPositionOffset.y * 100f)) / 100f,
									_random.Next((int)(zoneObjects.minPositionOffset.z * 100f), (int)(zoneObjects.maxPositionOffset.z * 100f)) / 100f);

									// Position
									Vector3 position = gridData.Position + zoneObjects.offsetPosition + randomOffsetPosition;
									Quaternion rotation = Quaternion.identity;
									if (zoneObjects.terrainSnap)
									{
										rotation = Quaternion.Lerp(Quaternion.identity, gridData.Rotation, zoneObjects.TerrainSnapBias);
									}

									// Random rotation checks.
									int randomRotationY = _random.Next(0, 360);
									if (zoneObjects.randomRotation)
									{
										rotation = zoneObjects.terrainSnap ? rotation * Quaternion.Euler(Vector3.up * randomRotationY) : Quaternion.Euler(Vector3.up * randomRotationY);
									}
									else if (zoneObjects.randomFullRotation)
									{
										int randomRotationX = _random.Next(0, 360);
										int randomRotationZ = _random.Next(0, 360);
										rotation = zoneObjects.terrainSnap ? rotation * Quaternion.Euler(new Vector3(randomRotationX, randomRotationY, randomRotationZ)) : Quaternion.Euler(new Vector3(randomRotationX, randomRotationY, randomRotationZ));
									}

									// Occupy the point if we have to.
									if (zoneObjects.occupyPoint)
									{
										gridData.Occupied = true;
										// The whole square is marked, so later occupyPoint groups
										// keep clear of the shelter.
										for (int i = xx - skipLine; i <= xx + skipLine; i++)
										{
											if (i < 0 || i >= squareSize - 1)
											{
												continue;
											}
											for (int j = yy - skipLine; j <= yy + skipLine; j++)
											{
												if (j < 0 || j >= squareSize - 1)
												{
													continue;
												}
												zone.GenerationPoints[i, j].Occupied = true;
											}
										}
									}
									IGenerationObject obj = zoneObjects.Objects[index].Obj;
									// Generate the object based on the position.
									// Instantiate the object. Also give the zonegeneration as reference as this is the one calling this, so the spawn can be saved for later use.
									generationCallback(obj, position, rotation, zone);
									count++;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Records a placement without instantiating it. The prefab, pose and impostor parent are
		/// stored for CreateGeneratedPrefab.
		/// </summary>
		private void GenerateObject(IGenerationObject generationObject, Vector3 position, Quaternion rotation, Zone zone)
		{
			// Create a new instance handle.
			GeneratedObject newGeneratedObject = new GeneratedObject();

			// Store the instantiated reference to this game object.
			newGeneratedObject.Prefab = generationObject.gameObject;

			// Assign position and rotation.
			newGeneratedObject.Position = position;
			newGeneratedObject.Rotation = rotation;

			newGeneratedObject.ImpostorParentPrefab = generationObject.gameObject.GetInterface<IImpostorParent>();

			// Let any scripts on the object be instantiated/updated.
			zone.OnObjectGenerated(newGeneratedObject);
		}

		private void CreateGeneratedPrefab(GeneratedObject objectData, Zone zone)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(objectData.Prefab);

			// Parenting comes first and the world pose is set after, so the container's transform
			// does not shift the object.
			gameObject.transform.SetParent(zone.SaveContainer, false);

			gameObject.transform.position = objectData.Position;
			gameObject.transform.rotation = objectData.Rotation;

			zone.OnObjectCreated(gameObject);
		}

		//---------------------------------------------------------------------
		// DESERIALISING
		//---------------------------------------------------------------------

		private void CreateLoadedPrefab(JObject data, Zone zone)
		{
			// Get object ID from Json,
			JObject prefabJson = data.GetField("prefab");
			// An entry with a missing or empty prefab id is logged and skipped, and the load goes
			// on.
			if (prefabJson == null)
			{
				Debug.LogError("ZoneLoader::LoadZoneAsync:: Error loading. No prefab id field found for object data.");
				return;
			}

			string prefabId = prefabJson.GetValue<string>();
			if (string.IsNullOrEmpty(prefabId))
			{
				Debug.LogError("ZoneLoader::LoadZoneAsync:: Error loading instantiated object with empty prefab id.");
				return;
			}

			// Create a new instance, using the parent zone as the parent.
			SaveablePrefab instance = Prinelix.Serialization.Prefabs.CreatePrefabFromId(prefabId, LevelLoader.Instance.LoadingContainer);

			// Only continue if the instance was created.
			if (instance != null)
			{
				LevelLoader.Instance.HashCodes.Add(instance.gameObject.GetHashCode());
				instance.transform.SetParent(zone.SaveContainer, false);

				// place to a temporary loading position. will get fixed during the load process....
				instance.transform.position = _position;
				// Each object gets its own spot 50 units further along z, so objects do not
				// overlap before their saved transforms apply.
				_position += new Vector3(0f, 0f, 50f);

				string prefabName = instance.name;
				// Saved data is applied later, when _internalDeferredLoading runs after all of the
				// zone's objects exist. The closure keeps data, instance and zone.
				_internalDeferredLoading.Add(delegate ()
				{
					// Unity's null check also catches an object that has been destroyed.
					if (instance.gameObject == null)
					{
						Debug.LogError(string.Format("ZoneLoader::LoadZoneAsync:: Error loading prefab [{0}]->Object was modified before loading began.\n", prefabName) +
							"Check the object's Awake, Start, Update and FixedUpdate methods for missing [LevelLoader.IsLoading] checks.");

						return;
					}

					if (zone.IsMapEditor && !zone.HasVisited) // A custom map object on the first visit only restores its transform.
					{
						try
						{
							JObject transformJson = data.GetField("Transform");
							JSerializer.DeserializeInto(transformJson, instance.gameObject.transform);

							instance.OnCustomMapLoaded();
						}
						catch (System.Exception ex)
						{
							Debug.LogError(string.Format("ZoneLoader::LoadZoneAsync:: Error loading editor object [{0}] Object has now been destroyed.\n\n", instance.name) + ex);
							instance.gameObject.Destroy();
						}
					}
					else if (!SavingUtilities.Load(instance, data))
					{
						Debug.LogError(string.Format("ZoneLoader::LoadZoneAsync:: Error loading [{0}] [{1}]->Object has now been destroyed.", instance.name, instance.ReferenceId));
						instance.gameObject.Destroy();
					}

					if (instance.gameObject != null)
					{
						zone.OnObjectLoaded(instance.gameObject);
					}
				});
			}
		}

		//---------------------------------------------------------------------
		// UTILITIES
		//---------------------------------------------------------------------

		private void InvokeCallback(System.Action action, Zone zone)
		{
			action.ExecuteDeferredAction();
		}

		private void ResetTemporaryLoadingPosition()
		{
			_position = new Vector3(0.0f, 5000.0f, 0.0f);
		}

		private float ProcessCollection_Async<T>(ICollection<T> collection, ProcessCollectionCallback<T> callback, Zone zone)
		{
			return Timing.WaitUntilDone(ProcessCollection(collection, callback, zone));
		}

		private CoroutineHandle ProcessCollection<T>(ICollection<T> collection, ProcessCollectionCallback<T> callback, Zone zone)
		{
			return Timing.RunCoroutine(ProcessCollection_Sequence(collection, callback, zone));
		}

		/// <summary>
		/// Process a collection of items and stepped them out so there is less framerate impact whilst constructing or loading zones/objects.
		/// </summary>
		private IEnumerator<float> ProcessCollection_Sequence<T>(ICollection<T> collection, ProcessCollectionCallback<T> callback, Zone zone)
		{
			// We work with an enumerator
			IEnumerator<T> enumerator = collection.GetEnumerator();
			int index = 0;

			// We break out of loop when told.
			bool stop = false;
			// A frame is yielded even after the end, so an empty collection still takes one frame.
			while (!stop)
			{
				int remaining = collection.Count - index;

				// We work out step amount per frame, but does this with our closest player.
				int steps = GetProcessingSteps(collection.Count, zone.transform.position);

				for (int i = 0; i < steps; i++)
				{
					if (!enumerator.MoveNext())
					{
						// Once we reach the end of our collection, we stop.
						stop = true;
						break;
					}
					if (callback != null)
					{
						callback(enumerator.Current, zone);
					}
					index++;
				}
				yield return 0.0f;
			}
			enumerator.Dispose();
		}

		/// <summary>
		/// Processing steps gets a position from a player in the scene, then we find out the closest distance from the remainig object to that players position.
		/// Then we work out the total amount of steps (between a set range) to process left, and we store that. This gets reset after each collection, until the entire load sequence is finished.
		/// </summary>
		private int GetProcessingSteps(int quantity, Vector3 position)
		{
			int min;

			// If we assign faster load mode.
			if (ObjectProcessingMode == EObjectProcessingMode.Faster)
			{
				min = MAX_PROCESSING_STEPS_PER_FRAME;
			}
			else
			{
				min = MIN_PROCESSING_STEPS_PER_FRAME;
			}

			Transform closestPlayer = GetClosestPlayer(position);

			float distance = (position - closestPlayer.position).magnitude;
			// For 1000 items at 525 units with _processes 4: (525 - 125) / 4 = 100, so 10 steps a
			// frame. Within 125 units the divisor clamps to 1 and the whole collection goes in one
			// frame. The floor then raises the result to 4, or to 200 in Faster mode.
			distance -= 125.0f;
			distance /= _processes;

			// Max returns a float, so this is not integer division: 1000 / 300 rounds up to 4.
			int steps = UnityEngine.Mathf.CeilToInt(quantity / UnityEngine.Mathf.Max(1.0f, distance));
			steps = UnityEngine.Mathf.Max(steps, min);
			return steps;
		}

		/// <summary>
		/// Get the transform of the closest player.
		/// </summary>
		private Transform GetClosestPlayer(Vector3 position)
		{
			// Expects AllPlayers to hold at least one player. With one player in the game, the
			// first entry is returned without measuring. Ties keep the earlier player.
			IPlayer closestPlayer = PlayerRegistry.AllPlayers[0];

			if(Game.PlayerCount == 1)
			{
				return closestPlayer.transform;
			}

			float closestDistance = (position - closestPlayer.transform.position).magnitude;
			for (int i = 1; i < PlayerRegistry.AllPlayers.Count; i++)
			{
				IPlayer player = PlayerRegistry.AllPlayers[i];
				float distance = (position - player.transform.position).magnitude;

				if (distance < closestDistance)
				{
					closestDistance = distance;
					closestPlayer = player;
				}
			}
			return closestPlayer.transform;
		}
	}
}
