/*
 * Builds and runs a 5×5 grid of terrain zones. Startup first applies each loaded map's heightmap
 * and metadata to its zone. It then fills a lookup, keyed by zone GameObject name, with each
 * zone's saved or freshly built object data. Next it loads the starting zone in faster processing
 * mode and places shelters and the Wollie, after which PollZones runs every 0.3 s to load, unload
 * and billboard zones from player positions. Unloading a zone serialises its objects back into the
 * lookup, and Save writes that lookup together with the seed, player positions and shelter
 * placement. The class also answers terrain height, normal, bounds and biome queries for any world
 * position.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Ceto;
using MEC;
using Prinelix;
using Prinelix.Events;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Terrain;
using Prinelix.Utilities;
using Prinelix.Obfuscated.Users;
using Smooth.Slinq;
using Smooth.Delegates;

using Random = System.Random;
using Time = UnityEngine.Time;

/// <summary>
/// World singleton that serves as the dynamic object parent, zone data source, terrain sampler,
/// bounds checker and persistent saveable for the whole zone grid.
/// </summary>
public class StrandedWorld : Singleton<StrandedWorld>, IDynamicParentProvider, IZoneDataProvider, ITerrainProvider, ICheckBounds, IPersistentSaveable, ISaveable
{
	public const float ZONE_SIZE = 630f;
	/// <summary>
	/// Used as the Y size of the shared tile bounds, giving a vertical extent of ±157.5 around y =
	/// 0.
	/// </summary>
	public const float ZONE_SIZE_HALF = 315f;
	
	/// <summary>
	/// Width and height of each zone's wave overlay; the diagonal is 250·√2 ≈ 353.55, rounded up to
	/// 354, and its half is 177.
	/// </summary>
	public const float ZONE_TERRAIN_SIZE = 250f;
	public const float ZONE_TERRAIN_SIZE_HALF = 125f;
	public const float ZONE_TERRAIN_SIZE_DIAGONAL = 354f;
	public const float ZONE_TERRAIN_SIZE_DIAGONAL_HALF = 177.0f; // ZONE_TERRAIN_SIZE_DIAGONAL / 2f
	
	private const float ZONE_LOAD_UNLOAD_BUFFER = 30f;
	
	/// <summary>
	/// The diagonal follows the same rule: 20·√2 ≈ 28.28, rounded up to 29.
	/// </summary>
	public const float ZONE_STITCHING_BORDER = 20f;
	public const float ZONE_STITCHING_BORDER_DIAGONAL = 29f;
	
	/// <summary>
	/// A player strictly within ±265 of a zone centre on both X and Z starts that zone loading; 2 ×
	/// 265 = 530 matches the tile bounds footprint.
	/// </summary>
	public const float ZONE_LOAD_DISTANCE = 265f;
	public const float ZONE_UNLOAD_DISTANCE = 315f;
	
	/// <summary>
	/// 257 = 2⁸ + 1, one of the heightmap resolutions Unity terrains accept.
	/// </summary>
	public const int ZONE_HEIGHTMAP_SIZE = 257;
	public const int ZONE_HEIGHTMAP_HEIGHT = 150;
	
	public const int ZONE_STITCH_AMOUNT = 80;
	
	/// <summary>
	/// Zero is treated as "pick a random seed" by SetWorldSeed(int). The seed drives shelter type
	/// selection and GenerateLocalSeed.
	/// </summary>
	public static int WORLD_SEED = 0;
	
	/// <summary>
	/// Terrains sit at this Y, so sampled terrain heights are offset by it, and height queries fall
	/// back to it when no terrain covers a position.
	/// </summary>
	public const int TERRAIN_Y_POSITION = -100;
	public const int TERRAIN_RESOLUTION = 45;
	public const int TERRAIN_DETAIL_DISTANCE = 70;
	
	/// <summary>
	/// Three shelter type ids, with -1 meaning an empty slot. The array is static, so it keeps its
	/// values from one world to the next until it is reset or overwritten.
	/// </summary>
	private static int[] _shelters = new int[3] { -1, -1, -1 };
	
	/// <summary>
	/// Zones per side. The nested y/x loops map Zones[y*5+x] to World.MapList[y, x], so Zones must
	/// hold 25 entries in that row-major order.
	/// </summary>
	public const int WORLD_ZONES = 5;
	
	public const float IMPOSTOR_VIEW_DISTANCE = 1260f;
	/// <summary>
	/// Squared so it can be compared with squared distances without a square root: 1260² =
	/// 1,587,600.
	/// </summary>
	private const float SQR_IMPOSTOR_VIEW_DISTANCE = IMPOSTOR_VIEW_DISTANCE * IMPOSTOR_VIEW_DISTANCE;

	/// <summary>
	/// Added to the squared view distance when releasing impostors: 1,587,600 + 1,600 = 1,589,200,
	/// a radius of about 1260.6.
	/// </summary>
	private const float SQR_LOADING_BUFFER = 40f * 40f;
	
    public bool generateObjects = true; 
    /// <summary>
    /// Holds objects spawned during world setup (see GetParent), and receives saveables that
    /// SaveZone finds outside their zone's bounds; each SaveZone also claims any objects here that
    /// lie inside the zone being saved.
    /// </summary>
    public Transform SaveDynamicContainer;
	
	/// <summary>
	/// Ordered row-major to match World.MapList. Each element's position in the array is also
	/// stored as that zone's Seed.
	/// </summary>
	public Zone[] Zones;
	
	public ZoneEvents ZoneEvents;
	
	public ProceduralObjectManager ProceduralObjectsManager;
	
	/// <summary>
	/// Per-zone save envelope (Name, Id, Version, optionally Discovered, Attributes and Objects),
	/// keyed by zone GameObject name. LoadObjects rebuilds it, SaveZone replaces entries, and
	/// LoadZone and GetZoneData read it.
	/// </summary>
	private Dictionary<string, JObject> _zoneSavedObjectsLookup = new Dictionary<string, JObject>();

	/// <summary>
	/// A single Bounds reused for every zone: callers move its centre to the zone position before
	/// each Contains test.
	/// </summary>
	private Bounds _tileBounds;

    private ZoneLoader _zoneLoader;

	private Vector3 _playerPosition;
    
    public event EmptyEventHandler WorldGenerated;
	protected void OnWorldGenerated()
	{
		if(this.WorldGenerated != null)
		{
			this.WorldGenerated();
		}
	}
	
	public event System.Action<Zone> ZoneEntered;
	protected void OnZoneEntered(Zone zone)
	{
		if(this.ZoneEntered != null)
		{
			this.ZoneEntered(zone);
		}
	}
	
	/// <summary>
	/// Objects created while a game is being loaded or created are parented under
	/// SaveDynamicContainer; in every other state they get no parent.
	/// </summary>
	public Transform GetParent()
	{
		switch(Game.State)
		{
			case GameState.LoadGame:
			case GameState.NewGame_Create:
				return SaveDynamicContainer;
			
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Returns null when the zone has no entry, because TryGetValue leaves the out value at its
	/// default.
	/// </summary>
	public JObject GetZoneData(Zone zone)
	{
		JObject zoneSavedObject = null;
		_zoneSavedObjectsLookup.TryGetValue(zone.gameObject.name, out zoneSavedObject);
		return zoneSavedObject;
	}
	
	/// <summary>
	/// SampleHeight is relative to the terrain, so -100 is added to get world Y; for example, a
	/// sample of 112 gives 12. Positions outside every zone get -100.
	/// </summary>
	public float GetHeight(Vector3 worldPosition)
	{
		Zone zone = GetZone(worldPosition);
		if(zone != null && zone.Terrain != null)
		{
			return (float)zone.Terrain.SampleHeight(worldPosition) + TERRAIN_Y_POSITION;
		}
		return (float)TERRAIN_Y_POSITION;
	}
	
	public Vector3 GetPoint(Vector3 worldPosition)
	{
		Vector3 point = worldPosition;
		
		Zone zone = GetZone(worldPosition);
		if(zone != null && zone.Terrain != null)
		{
			point.y = zone.Terrain.SampleHeight(worldPosition) + TERRAIN_Y_POSITION;
			return point;
		}
		
		point.y = (float)TERRAIN_Y_POSITION;
		return point;
	}
	
	/// <summary>
	/// Converts the position to terrain-local space, then normalises X and Z to 0..1 with
	/// InverseLerp (clamped) for GetInterpolatedNormal; for example, local x = 125 on a 250-wide
	/// terrain gives 0.5. Returns straight up when no terrain covers the position.
	/// </summary>
	public Vector3 GetNormal(Vector3 worldPosition)
	{
		Zone zone = GetZone(worldPosition);
		if(zone != null && zone.Terrain != null)
		{
			Vector3 position = worldPosition - zone.Terrain.transform.position;
			
			return zone.Terrain.terrainData.GetInterpolatedNormal(Mathf.InverseLerp(0f, zone.Terrain.terrainData.size.x, position.x),
				Mathf.InverseLerp(0f, zone.Terrain.terrainData.size.z, position.z));
		}
		
		return Vector3.up;
	}
	
	public bool InBounds(Vector3 worldPosition)
	{
		// GetZone may return null when the position is outside every zone.
		Zone zone = GetZone(worldPosition);
		if(zone == null)
		{
			return false;
		}
		// After a zone is found, the position must also fall inside the 530×315×530 tile bounds
		// centred on that zone at y = 0, so points above 157.5 or below -157.5 fail.
		Vector3 position = zone.WorldPosition;
		position.y = 0f;
		_tileBounds.center = position;
		return _tileBounds.Contains(worldPosition);
	}
    
    /// <summary>
    /// Number of shelter types assigned by SetSheltersOnWorldZones, or restored from a save in
    /// LoadWorld_Sequence.
    /// </summary>
    public int ShelterCount { get; private set; }

	public static Zone GetZone(Vector3 worldPosition)
	{
		StrandedWorld world = Instance;
		// The object cast makes this a plain reference comparison, bypassing Unity's overloaded
		// null check.
		if((object)world == null)
		{
			return null;
		}
		return world.GetZone_(worldPosition);
	}
	
	private Zone GetZone_(Vector3 worldPosition)
	{
		if(Zones == null)
		{
			return null;
		}
		// Returns the first zone, in array order, for which ZoneUtilities.InBounds accepts the
		// position, or null if none does.
		return Zones.FirstOrDefault_NonAlloc<Zone, Vector3>(ZoneUtilities.InBounds, worldPosition);
	}
	
	/// <summary>
	/// RANDOM serves as the fallback whenever there is no world instance or no zone covers the
	/// position.
	/// </summary>
	public static Zone.BiomeType GetBiome(Vector3 worldPosition)
	{
		StrandedWorld world = Instance;
		if((object)world == null)
		{
			return Zone.BiomeType.RANDOM;
		}
		return world.GetBiome_(worldPosition);
	}
	
	private Zone.BiomeType GetBiome_(Vector3 worldPosition)
	{
		Zone zone = GetZone_(worldPosition);
		if((object)zone == null)
		{
			return Zone.BiomeType.RANDOM;
		}
		return zone.Biome;
	}

    #region Unity Methods
    /// <summary>
    /// Creates the loader before any world creation can run. The tile bounds are 530 wide, which is
    /// twice ZONE_LOAD_DISTANCE.
    /// </summary>
    private void Awake()
    {
		_zoneLoader = new ZoneLoader();
		
		_tileBounds = new Bounds(Vector3.zero, new Vector3(530f, ZONE_SIZE_HALF, 530f));
	}
	
	/// <summary>
	/// Returns an MEC wait value, so the caller must yield on it from inside an MEC coroutine.
	/// </summary>
	public float CreateWorld_Async()
	{
		return Timing.WaitUntilDone(CreateWorld());
	}
	
	public CoroutineHandle CreateWorld()
	{
		return Timing.RunCoroutine(CreateWorld_Sequence());
	}
	
	/// <summary>
	/// New-game path. Each yield return 0f gives a frame to show the progress text before the next
	/// heavy step. The order matters: LoadWorld sets the zone Ids and names that LoadObjects and
	/// IsMapViable read, and LoadObjects fills the lookup that GetZoneData reads.
	/// </summary>
	private IEnumerator<float> CreateWorld_Sequence()
	{
		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_WORLD"));
		yield return 0f;
		
        LoadWorld();
		
		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_OBJECTS"));
		yield return 0f;
		
        LoadObjects();
		
		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_STARTING_ZONE"));
		yield return 0f;

		// Load the zone closest to the starting position first.
        InitializeZones();
        int index = 0;
		// The starting zone is the one whose centre is nearest the world origin.
		Zone zone = FindClosestZone(Vector3.zero, out index);

		if (zone != null && index != -1)
		{
            JObject zoneData = GetZoneData(zone);

            if (zoneData != null)
			{
				zone.Enter();

                var mode = _zoneLoader.ObjectProcessingMode;
                // The starting zone is processed in Faster mode; the previous mode is put back
                // once its objects are done.
                _zoneLoader.ObjectProcessingMode = ZoneLoader.EObjectProcessingMode.Faster;

				JObject zoneObjectData = zoneData.GetField("Objects");
				// On a new game, only custom maps carry Objects, so they build impostors from that
				// data; any other map is generated procedurally, and its index is passed on when
				// its objects are created.
				if (zoneObjectData != null && !zoneObjectData.IsNull())
				{
					zone.LoadImpostors(zoneObjectData);
					
					yield return _zoneLoader.LoadZone_Async(zone, zoneData);
				}
				else
				{
					_zoneLoader.GenerateZone(zone);
					zone.CreateImpostors();
					
					yield return _zoneLoader.CreateZoneObjects_Async(zone, index);
				}

                _zoneLoader.ObjectProcessingMode = mode;
			}
            else
            {
                Debug.LogError("StrandedWorld::LoadAsync:: Something went wrong. No starting zone data was found.");
            }
		}
		else
		{
			Debug.LogError("StrandedWorld::LoadAsync:: Something went wrong. No starting zone was found.");
		}
        
        // Shelter types are drawn from WORLD_SEED, then zones are picked for them, then the types
        // are handed out in zone order. SetSheltersOnWorldZones reads the HasShelter flags that
        // SetShelterOnZones sets, so it must run second.
        Initialize_shelterTypes();

        SetShelterOnZones();
        SetSheltersOnWorldZones();

		OnWorldGenerated();
		OnZoneEntered(zone);
        
		// The starting island counts as explored.
		EventManager.RaiseEvent(new AddStatsEvent(0, new Stats {IslandsExplored = 1}));
		
		// Handlers are attached only here, so any loader events raised before this point are not
		// counted. PollZones is invoked by name, so renaming that method breaks polling without
		// any compile error.
		SubscribeToZoneLoaderEvents();
		InvokeRepeating("PollZones", 0f, 0.3f);
	}

	private void SubscribeToZoneLoaderEvents()
	{
		_zoneLoader.CreatedZone += ZoneLoader_LoadedZone;
		_zoneLoader.LoadedZone += ZoneLoader_LoadedZone;
	}
	
	private void UnsubscribeFromZoneLoaderEvents()
	{
		if(_zoneLoader != null)
		{
			_zoneLoader.CreatedZone -= ZoneLoader_LoadedZone;
			_zoneLoader.LoadedZone -= ZoneLoader_LoadedZone;
		}
	}

	/// <summary>
	/// Both CreatedZone and LoadedZone come here: every zone load counts as an island hopped, and a
	/// zone not yet visited also counts as explored.
	/// </summary>
	private void ZoneLoader_LoadedZone(Zone zone)
	{
		EventManager.RaiseEvent(new AddStatsEvent(0, new Stats {IslandsHopped = 1}));
		if(!zone.HasVisited)
		{
			EventManager.RaiseEvent(new AddStatsEvent(0, new Stats {IslandsExplored = 1}));
		}
	}

	protected override void OnDestroy()
    {
		UnsubscribeFromZoneLoaderEvents();

		// Setting the events to null drops every subscriber.
		WorldGenerated = null;
		ZoneEntered = null;
        
        base.OnDestroy();
    }
    #endregion Unity Methods
    
    #region World Generation
    /// <summary>
    /// Activates every zone and sets terrain level of detail: pixel error 75 gives a coarser mesh,
    /// and 180 is the distance at which the low-resolution basemap takes over.
    /// </summary>
    private void InitializeZones()
    {
        for(int i = 0; i < this.Zones.Length; i++)
        {
            Zone zone = this.Zones[i];
			zone.gameObject.SetActive(true);

            zone.Terrain.heightmapPixelError = 75f;
            zone.Terrain.basemapDistance = 180f;
        }
    }
    
    /// <summary>
    /// Maps World.MapList[y, x] to Zones[index] with index = y*5+x; for example, y = 1, x = 2 gives
    /// zone 7. If loading fails, only an error is logged and the zones keep whatever data they had.
    /// </summary>
    private void LoadWorld()
    {
        LoadingResult result = World.LoadWorld();
        if(result.Succeeded)
        {
            int index = 0;
            for(int y = 0; y < WORLD_ZONES; y++)
            {
                for(int x = 0; x < WORLD_ZONES; x++)
                {
                    Zone zone = Zones[index];
                    Map map = World.MapList[y, x];

                    zone.Terrain.terrainData.SetHeights(0, 0, map.HeightmapData);
                    
					zone.ZoneName = map.EditorData.Name;
                    zone.Id = map.EditorData.Id;
					zone.Version = map.EditorData.VersionNumber;
                    zone.Biome = map.EditorData.Biome;
                    zone.IsMapEditor = map.IsCustomMap();
                    // Seed is the zone's grid index, 0 to 24, not WORLD_SEED.
                    zone.Seed = index;

                    // Each zone gets a container named after it, placed at the zone position, and
                    // its SaveContainer is renamed with the zone name as a prefix and moved under
                    // that container.
                    GameObject zoneContainer = new GameObject(zone.ZoneName);

					zone.SaveContainer.name = zone.ZoneName + "_" + zone.SaveContainer.name;
					
					zoneContainer.transform.parent = zone.gameObject.transform;
                    zoneContainer.transform.position = zone.WorldPosition;
					
					zone.SaveContainer.transform.parent = zoneContainer.transform;
                    zone.SaveContainer.transform.position = zone.WorldPosition;
                        
                    // Height and shore textures are built for every zone, but only the three
                    // island biomes get a wave overlay.
                    Texture2D heightMapTexture = WorldTools.CreateHeightMapTexture(zone.Terrain.terrainData);
                    Texture2D shoreMaskTexture = WorldTools.CreateShoreMaskTexture(zone.Terrain.terrainData);
                    
                    if(zone.Biome == Zone.BiomeType.ISLAND || zone.Biome == Zone.BiomeType.ISLAND_SMALL || zone.Biome == Zone.BiomeType.ISLAND_ROCK)
                    {
                        zone.WaveOverlay = AddWaveOverlay(zoneContainer, heightMapTexture, shoreMaskTexture);
                    }

                    index++;
                }
            }
        }
        else
        {
            Debug.LogError("StrandedWorld:: Error loading world: " + result.Message);
        }
    }
	
    /// <summary>
    /// Clears and rebuilds the zone lookup from the save file (LoadGame) or from map data
    /// (NewGame_Create). In any other game state the lookup stays empty.
    /// </summary>
    private void LoadObjects()
    {
		_zoneSavedObjectsLookup.Clear();
		
        if(Game.State == GameState.LoadGame) // LoadLevel
        {
			JObject envelopeData = SaveManager.LoadSaveFile(Game.Mode);
			
			JObject persistentData = SaveManager.GetPersistentData(envelopeData);
			if(persistentData != null && !persistentData.IsNull())
			{
				// The persistent section is looked up by this class's type name, which matches the
				// data returned by Save.
				JObject strandedWorldData = persistentData.GetField(typeof(StrandedWorld).Name);
				
				if(strandedWorldData != null && !strandedWorldData.IsNull())
				{
					JObject saveZonesData = strandedWorldData.GetField("Zones");
					if(saveZonesData != null && saveZonesData.Children != null)
					{
						int index = 0;
						for(int y = 0; y < WORLD_ZONES; y++)
						{
							for(int x = 0; x < WORLD_ZONES; x++)
							{
								Zone zone = Zones[index];
								Map map = World.MapList[y, x];
								
								// Saved zones are matched to zones by their position in the Zones
								// object, not by name, so the file must list them in zone index
								// order.
								JObject zoneData = saveZonesData.Children[index];
								
								string zoneId = zoneData.GetField("Id").GetValue<string>();
								int zoneVersion = zoneData.GetField("Version").GetValue<int>();
								
								// When the map's Id or version differs from what was saved, the
								// saved entry is replaced by fresh map data, so saved objects are
								// reused only for the same map Id and version.
								if(map.EditorData.Id != zoneId || map.EditorData.VersionNumber != zoneVersion)
								{
									JObject newZoneData = new JObject();
									{
										newZoneData.AddField("Name", map.EditorData.Name);
										newZoneData.AddField("Id", map.EditorData.Id);
										newZoneData.AddField("Version", map.EditorData.VersionNumber);
										
										if(map.IsCustomMap())
										{
											newZoneData.AddField("Objects", map.ObjectData);
										}
									}
									zoneData = newZoneData;
								}
								
								// Discovered is optional; when it is absent, HasVisited keeps its
								// current value.
								JObject zoneDiscoveredData = zoneData.GetField("Discovered");
								if(zoneDiscoveredData != null)
								{
									bool discovered = zoneDiscoveredData.GetValue<bool>();
									zone.HasVisited = discovered;
								}

								JObject zoneObjectData = zoneData.GetField("Objects");
								if(zoneObjectData != null && !zoneObjectData.IsNull())
								{
									// Marks zones that have saved objects, so PollImposters builds
									// their impostors from that data instead of generating the
									// zone.
									zone.HasObjectsForBillboard = true;
								}

								// Dictionary.Add throws on a duplicate key, so every zone
								// GameObject name must be unique.
								_zoneSavedObjectsLookup.Add(zone.gameObject.name, zoneData);
								
								index++;
							}
						}
					}
					else
					{
						Debug.LogError("StrandedWorld::LoadLevel:: No zones were saved.");
					}

					// Shelter Data Load
					int[] strandedWorldSheltersOnWorld = new []{ -1, -1, -1};
					int[] strandedWorldSheltersZoneIndex = new [] { -1, -1, -1 };
					int wollieZoneIndex = -1;

					JObject sheltersData = strandedWorldData.GetField("Shelters");
					if(sheltersData != null)
					{
						JObject data = null;
						
						// Reads keys Shelter1–Shelter3 and Shelter1_zone–Shelter3_zone, as written
						// by Save; for example, shleterIndex 2 fills slot 1. A slot is kept only
						// when both its type and its zone are found.
						for(int shleterIndex = 1; shleterIndex < 4; shleterIndex++)
						{
							int shelterType = -1;
							int zoneIndex = -1;
						
							data = sheltersData.GetField("Shelter" + shleterIndex);
							if(data != null)
							{
								shelterType = data.GetValue<int>();
							}

							data = sheltersData.GetField("Shelter" + shleterIndex + "_zone");
							if(data != null)
							{
								zoneIndex = data.GetValue<int>();
							}

							if(shelterType == -1 || zoneIndex == -1)
							{
								Debug.LogError("Load: Shelter " + shleterIndex + "Data Not Found. Possible Old Save.");
							}
							else
							{
								strandedWorldSheltersOnWorld[shleterIndex-1] = shelterType;
								strandedWorldSheltersZoneIndex[shleterIndex-1] = zoneIndex;
							}
						}
						
						data = sheltersData.GetField("Wollie");
						if(data != null)
						{
							wollieZoneIndex = data.GetValue<int>();
						}

						if(wollieZoneIndex == -1)
						{
							Debug.LogError("Load: Wollie Data Not Found. Possible Old Save.");
						}

						// Copies the loaded types into the static _shelters array and flags their
						// zones. A -1 slot leaves its zone untouched, which is the case when the
						// save held fewer than three shelters. LoadWorld_Sequence does not place
						// shelters again, so these values are the ones the world uses.
						for (int i = 0; i < _shelters.Length; i++)
						{
							int zoneIndex = strandedWorldSheltersZoneIndex[i];
							_shelters[i] = strandedWorldSheltersOnWorld[i];

							if (_shelters[i] != -1)
							{
								Zones[zoneIndex].HasShelter = true;
								Zones[zoneIndex].ShelterType = _shelters[i];
							}
						}                    

						if (wollieZoneIndex != -1)
						{
							Zones[wollieZoneIndex].HasWollie = true;
						}
					}
					else
					{
						Debug.LogError("StrandedWorld::Load: Old Save Detected. Shelter Data not found.");
					}
				}
			}
		}
		else if(Game.State == GameState.NewGame_Create) // JoinLevel
		{
			int index = 0;
			for(int y = 0; y < WORLD_ZONES; y++)
			{
				for(int x = 0; x < WORLD_ZONES; x++)
				{
					Zone zone = this.Zones[index];
					Map map = World.MapList[y, x];
					
					// A new game has no save file, so every zone starts from map data; only
					// custom maps carry objects.
					JObject newZoneData = new JObject();
					{
						newZoneData.AddField("Name", map.EditorData.Name);
						newZoneData.AddField("Id", map.EditorData.Id);
						newZoneData.AddField("Version", map.EditorData.VersionNumber);
						
						if(map.IsCustomMap())
						{
							newZoneData.AddField("Objects", map.ObjectData);
							zone.HasObjectsForBillboard = true;
						}
					}
					
					// As in the load path, Add throws if two zones share a GameObject name.
					_zoneSavedObjectsLookup.Add(zone.gameObject.name, newZoneData);
					
					index++;
				}
			}
		}
	}
	#endregion World Generation
	
	#region Zone Management
	/// <summary>
	/// Does nothing while the loader is generating or a level is loading. Otherwise each zone has
	/// its impostors checked first, then its load or unload state.
	/// </summary>
	private void PollZones()
	{
		if(_zoneLoader.IsGenerating || LevelLoader.IsLoading())
		{
			return;
		}
		
		for(int i = 0; i < Zones.Length; i++)
		{
			Zone zone = Zones[i];
			PollImposters(zone);
			PollZone(zone);
		}
	}
	
    /// <summary>
    /// Only unloaded zones are handled. Impostors appear when any player comes within 1260 on the
    /// XZ plane, built from saved objects or else from a fresh generation when GenerateZone returns
    /// true. They are released once no player is within about 1260.6.
    /// </summary>
    private void PollImposters(Zone zone)
    {
        if (zone.Loaded)
        {
            return;
        }

        if (!zone.Billboarding)
        {
            bool loadImposters = PlayerRegistry.AllPlayers.Any_NonAlloc(InImpostorLoadingRange, zone);
            if (loadImposters)
            {
                if (zone.HasObjectsForBillboard)
                {
                    JObject data = GetZoneData(zone);
                    JObject objectData = data.GetField("Objects");
                    if (objectData != null && !objectData.IsNull())
                    {
                        zone.LoadImpostors(objectData);
                    }
                }
                else
                {
                    bool result = _zoneLoader.GenerateZone(zone);
                    if (result)
                    {
                        zone.CreateImpostors();
                    }
                }
            }
        }
        else if (zone.Billboarding)
        {
            bool releaseImposters = !PlayerRegistry.AllPlayers.Any_NonAlloc(InImpostorViewRange, zone);
            if (releaseImposters)
            {
                zone.ReleaseImpostors();
            }
        }
    }
    
    private void PollZone(Zone zone)
    {
        PollUnload(zone);
    }
    
    /// <summary>
    /// A loaded zone with no player inside its ZoneUtilities bounds is saved and its objects
    /// destroyed; any zone that is not unloaded here goes on to PollLoad.
    /// </summary>
    private void PollUnload(Zone zone)
    {
        if(zone.Loaded)
        {
            bool unload = !PlayerRegistry.AllPlayers.Any_NonAlloc(InZoneBounds, zone);
			if(unload == true)
			{
                SaveZone(zone, true);
            }
            else // Zone cannot be both loaded and loading.
            {
                PollLoad(zone);
            }
        }
        else
        {
            PollLoad(zone);
        }
    }
    
    /// <summary>
    /// Only an unloaded zone is loaded, and only when some player stands strictly inside the
    /// 530×530 square around its centre.
    /// </summary>
    private void PollLoad(Zone zone)
    {
        if(!zone.Loaded)
        {
            bool load = PlayerRegistry.AllPlayers.Any_NonAlloc(InZoneLoadingBounds, zone);
			
            if(load)
			{
				LoadZone(zone);
			}
        }
    }
    
    /// <summary>
    /// Serialises every active SaveablePrefab within the tile bounds, from both the zone's
    /// SaveContainer and SaveDynamicContainer, into one Objects block stored as the zone's lookup
    /// entry. A soft save (hardSave false) also marks the zone unloaded; a hard save leaves it
    /// loaded.
    /// </summary>
    private void SaveZone(Zone zone, bool destroy = true, bool hardSave = false)
    {
        Vector3 position = zone.WorldPosition;
        position.y = 0f;
        _tileBounds.center = position;

        // Both time values are saved here and restored at the end; the local named fixedTimeScale
        // holds fixedDeltaTime.
        float timeScale = Time.timeScale;
        float fixedTimeScale = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 0f;
        Time.timeScale = 0f;

        int index = 0;
        
        JObject envelope = new JObject();

        JObject objectData = new JObject();
        // The true argument includes inactive children, but the check below skips them, so
        // inactive objects are neither saved nor destroyed.
        SaveablePrefab[] savedObjects = zone.SaveContainer.GetComponentsInChildren<SaveablePrefab>(true);
        foreach(SaveablePrefab savedObject in savedObjects)
        {
            if(savedObject.gameObject.activeInHierarchy == false)
            {
                continue;
            }
            
            if(this._tileBounds.Contains(savedObject.transform.position))
            {
                ParentObjectToTransform(savedObject, zone.SaveContainer);
                JObject data = Prinelix.Serialization.SavingUtilities.SavePrefabToJObject(savedObject);
                if(data != null)
                {
                    // Keys are "[n]name", and n advances only when data is produced, so
                    // identically named objects stay distinct, e.g. "[0]Crate", "[1]Crate".
                    objectData.AddField("[" + index + "]" + savedObject.name, data);
                    index++;
                }
                
                // The object is destroyed whether or not serialisation returned data.
                if(destroy)
                {
					Prinelix.Utilities.BravaNia.Destroy(savedObject.gameObject);
                }
            }
            else
            {
                // Objects that have drifted outside this zone's bounds move to the dynamic
                // container and are neither saved nor destroyed here.
                ParentObjectToTransform(savedObject, SaveDynamicContainer);
            }
        }

        // Dynamic objects inside this zone's bounds are taken into the zone's save. Objects just
        // moved out in the first loop lie outside the bounds, so they are skipped.
        SaveablePrefab[] dynamicObjects = this.SaveDynamicContainer.GetComponentsInChildren<SaveablePrefab>(true);
        foreach(SaveablePrefab dynamicObject in dynamicObjects)
        {
            if(dynamicObject.gameObject.activeInHierarchy == false)
            {
                continue;
            }
            
            if(this._tileBounds.Contains(dynamicObject.transform.position))
            {
                this.ParentObjectToTransform(dynamicObject, zone.SaveContainer);
                JObject data = SavingUtilities.SavePrefabToJObject(dynamicObject);
                if(data != null)
                {
                    objectData.AddField("[" + index + "]" + dynamicObject.name, data);
                    index++;
                }
                
                if(destroy)
                {
					Prinelix.Utilities.BravaNia.Destroy(dynamicObject.gameObject);
                }
            }
        }
        
        // Name is the GameObject name, which is also the lookup key; these fields are the ones
        // LoadObjects reads back.
        envelope.AddField("Name", zone.gameObject.name);
        envelope.AddField("Id", zone.Id);
        envelope.AddField("Version", zone.Version);
        
        envelope.AddField("Discovered", zone.HasVisited);

        envelope.AddField("Attributes", SavingUtilities.Save(zone.Attributes));
		
        envelope.AddField("Objects", objectData);

		// Creates or overwrites the entry, so the latest save of a zone always replaces the
		// earlier one.
		if(!_zoneSavedObjectsLookup.ContainsKey(zone.gameObject.name))
		{
			_zoneSavedObjectsLookup.Add(zone.gameObject.name, null);
		}
		_zoneSavedObjectsLookup[zone.gameObject.name] = envelope;
        
        if(hardSave == false)
        {
            zone.Exit();
            // Later impostors for this zone are built from the data just saved rather than by
            // generating the zone again.
            zone.HasObjectsForBillboard = true;
            zone.Loaded = false;
        }

        Time.fixedDeltaTime = fixedTimeScale;
        Time.timeScale = timeScale;
    }
    
    /// <summary>
    /// The indexer throws KeyNotFoundException when the zone has no entry. With saved Objects the
    /// zone is loaded from data; otherwise it is created from scratch.
    /// </summary>
    private void LoadZone(Zone zone)
    {
        JObject loadData = _zoneSavedObjectsLookup[zone.gameObject.name];
		
        JObject objectData = loadData.GetField("Objects");
        if(objectData != null && !objectData.IsNull())
        {
            _zoneLoader.LoadZone(zone, loadData);
        }
		else
		{
			_zoneLoader.CreateZone(zone);
		}
	}
    
    /// <summary>
    /// Resets all slots to -1, then draws three distinct values in 0..7 from a Random seeded with
    /// WORLD_SEED, rejecting any value already taken. For example, draws 3, 3, 5, 1 give [3, 5, 1].
    /// The reset is needed because the static array may still hold a previous world's values, which
    /// the duplicate check would read.
    /// </summary>
    private void Initialize_shelterTypes()
    {
        for(int i = 0; i < _shelters.Length; i++)
        {
            _shelters[i] = -1;
        }

        Random r = new Random(WORLD_SEED);
        
        int index = 0;
        for(int i = 0; i < _shelters.Length; i++)
        {
            int rand;
            do
            {
                rand = r.Next(0, 8);
                for(int j = 0; j < _shelters.Length; j++)
                {
                    if(rand == _shelters[j])
                    {
                        rand = -1;
                        break;
                    }
                }
            }
            while(rand == -1);
            
            _shelters[index] = rand;
            index++;
        }
    }
    
    /// <summary>
    /// Clears every shelter flag, then picks up to three distinct viable zone indices by rejection
    /// sampling with the loader's Random. The loop ends because it never asks for more indices than
    /// there are viable zones. With no viable zone it returns early and no Wollie is placed.
    /// </summary>
    private void SetShelterOnZones()
    {
        for(int i = 0; i < this.Zones.Length; i++)
        {
            this.Zones[i].HasShelter = false;
        }
		
		int viableMaps = CountViableMaps();
		if(viableMaps == 0)
		{
			return;
		}
		
		List<int> randoma = new List<int>(viableMaps);
		
		for(int i = 0; i < viableMaps; i++)
		{
			int rand = 0;
			do
			{
				rand = _zoneLoader.Random.Next(0, this.Zones.Length);
			}
			while(randoma.Contains(rand) || !IsMapViable(rand));
			
			randoma.Add(rand);
		}
		
		// Flags are set only after all picks are made, so during picking it is randoma.Contains,
		// not the HasShelter test in IsMapViable, that prevents repeats.
		for(int i = 0; i < randoma.Count; i++)
		{
			this.Zones[randoma[i]].HasShelter = true;
		}

		SetWollieOnShelterZone(randoma);
	}
	
	/// <summary>
	/// A zone is viable when it is not a map-editor map, its Id contains neither "INTERNAL_MISSION"
	/// nor "2_2", and it has no shelter yet.
	/// </summary>
	private bool IsMapViable(int randIndex)
	{
		return !Zones[randIndex].IsMapEditor
			&& !Zones[randIndex].Id.Contains("INTERNAL_MISSION")
			&& !Zones[randIndex].Id.Contains("2_2")
			&& !Zones[randIndex].HasShelter;
	}
	
	private int CountViableMaps()
	{
		int viableMaps = 0;
		
		for(int i = 0; i < Zones.Length; i++)
		{
			if(IsMapViable(i))
			{
				viableMaps++;
			}
		}
		
		return Math.Min(_shelters.Length, viableMaps);
	}
    
    /// <summary>
    /// Hands out _shelters in zone index order and stops after three. For example, shelter zones 4,
    /// 11 and 19 with _shelters [6, 2, 0] get types 6, 2 and 0, and ShelterCount becomes 3.
    /// </summary>
    private void SetSheltersOnWorldZones()
    {
        int index = 0;
        for(int i = 0; i < Zones.Length; i++)
        {
            if(Zones[i].HasShelter)
            {
                Zones[i].ShelterType = _shelters[index];
                
                index++;
                if(index >= _shelters.Length)
                {
                    break;
                }
            }
        }

        ShelterCount = index;
    }

    /// <summary>
    /// Next(0, Count) needs a non-empty list; SetShelterOnZones calls this only after at least one
    /// zone was picked.
    /// </summary>
    private void SetWollieOnShelterZone(List<int> sheltersOnWorld)
    {
        int random = this._zoneLoader.Random.Next(0, sheltersOnWorld.Count);
        Zones[sheltersOnWorld[random]].HasWollie = true;
    }
	
	private Zone FindClosestZone(Vector3 position)
	{
		int index = 0;
		return FindClosestZone(position, out index);
	}
	
	/// <summary>
	/// Linear scan by 3D distance to each zone centre. The strict &lt; keeps the earlier zone on
	/// ties, and an empty Zones array gives null with index -1.
	/// </summary>
	private Zone FindClosestZone(Vector3 position, out int index)
	{
		index = -1;
		Zone result = null;
		float minDistance = Mathf.Infinity;
		
		for(int i = 0; i < Zones.Length; i++)
		{
			float dist = Vector3.Distance(position, Zones[i].WorldPosition);
			if(dist < minDistance)
			{
				minDistance = dist;
				result = Zones[i];
				index = i;
			}
		}
		
		return result;
	}
	#endregion Zone Management
	
	#region Player Tests
	/// <summary>
	/// These tests are passed to Any_NonAlloc with the zone as the extra argument, so each returns
	/// true when at least one player qualifies.
	/// </summary>
	private bool InZoneBounds(IPlayer player, Zone zone)
	{
		return ZoneUtilities.InBounds(zone, player.transform.position);
	}
	
	/// <summary>
	/// The inequalities are strict, so a player exactly 265 from the centre on either axis does not
	/// trigger a load.
	/// </summary>
	private bool InZoneLoadingBounds(IPlayer player, Zone zone)
	{
		return player.transform.position.x > (zone.WorldPosition.x - ZONE_LOAD_DISTANCE)
			&&	player.transform.position.x < (zone.WorldPosition.x + ZONE_LOAD_DISTANCE)
			&&  player.transform.position.z > (zone.WorldPosition.z - ZONE_LOAD_DISTANCE)
			&& 	player.transform.position.z < (zone.WorldPosition.z + ZONE_LOAD_DISTANCE);
	}
	
	private bool InImpostorLoadingRange(IPlayer player, Zone zone)
	{
		// Only X and Z count, so the player's height has no effect on impostor range.
		float dist = Vector3Tools.SqrDistanceOnAxis(player.transform.position, zone.WorldPosition, Vector3Tools.xz);
		return dist < SQR_IMPOSTOR_VIEW_DISTANCE;
	}
	
	private bool InImpostorViewRange(IPlayer player, Zone zone)
	{
		float dist = Vector3Tools.SqrDistanceOnAxis(player.transform.position, zone.WorldPosition, Vector3Tools.xz);
		return dist < SQR_LOADING_BUFFER + SQR_IMPOSTOR_VIEW_DISTANCE;
	}
	#endregion Player Tests
	
	#region Object Scalable Parent Tests
	/// <summary>
	/// A BaseObject that can be parented is detached, given the new TransformParent, and parented
	/// through its own Parent(). A BaseObject that cannot be parented stays where it is. Any other
	/// SaveablePrefab is reparented directly.
	/// </summary>
	private void ParentObjectToTransform(SaveablePrefab sp, Transform parent)
	{
		BaseObject baseObject = sp as BaseObject;
		if(baseObject != null)
		{
			if(baseObject.CanParent == true)
			{
				baseObject.transform.parent = null;
				baseObject.TransformParent = parent;
				baseObject.Parent();
			}
		}
		else
		{
			sp.transform.parent = parent;
		}
	}
	#endregion
	
	#region Ceto
	/// <summary>
	/// Adds a 250×250 overlay child at the zone container's origin. The height, normal and foam
	/// layers use the shore texture with the heightmap as their mask (alphas 0, 0 and 0.4; mask
	/// alphas 0.9 and 0.4 for height and normal), and the clip layer uses the shore texture alone.
	/// </summary>
	private AddWaveOverlay AddWaveOverlay(GameObject zone, Texture2D height, Texture2D shore)
    {
        GameObject waveOverlay = new GameObject("WaveOverlay");
        waveOverlay.transform.parent = zone.transform;
        waveOverlay.transform.localPosition = Vector3.zero;

        AddWaveOverlay addWaveOverlay = waveOverlay.AddComponent<AddWaveOverlay>();
        addWaveOverlay.width = ZONE_TERRAIN_SIZE;
        addWaveOverlay.height = ZONE_TERRAIN_SIZE;
 
        addWaveOverlay.heightTexture = new OverlayHeightTexture();
        addWaveOverlay.heightTexture.tex = shore;
        addWaveOverlay.heightTexture.mask = height;
        addWaveOverlay.heightTexture.alpha = 0.0f;
        addWaveOverlay.heightTexture.maskMode = OVERLAY_MASK_MODE.WAVES;

        addWaveOverlay.heightTexture.maskAlpha = 0.9f;
 
        addWaveOverlay.normalTexture = new OverlayNormalTexture();
        addWaveOverlay.normalTexture.tex = shore;
        addWaveOverlay.normalTexture.mask = height;
        addWaveOverlay.normalTexture.alpha = 0.0f;
        addWaveOverlay.normalTexture.maskAlpha = 0.4f;
        addWaveOverlay.normalTexture.maskMode = OVERLAY_MASK_MODE.WAVES;
 
        addWaveOverlay.foamTexture = new OverlayFoamTexture();
        addWaveOverlay.foamTexture.tex = shore;
        addWaveOverlay.foamTexture.mask = height;
        addWaveOverlay.foamTexture.alpha = 0.4f;
        addWaveOverlay.foamTexture.maskMode = OVERLAY_MASK_MODE.WAVES;
 
        addWaveOverlay.clipTexture = new OverlayClipTexture();
        addWaveOverlay.clipTexture.tex = shore;
        addWaveOverlay.clipTexture.ignoreQuerys = true;
 
        return addWaveOverlay;
    }
        #endregion
    
    #region Singleton Methods
    /// <summary>
    /// Masks TickCount to a non-negative value, keeps at most its first 8 decimal digits and parses
    /// them; for example, 1234567890 gives 12345678. The result is never above 99,999,999, and a
    /// masked tick count of 0 gives 0.
    /// </summary>
    public static int GetRandowWorldSeed()
	{
		string n = (Environment.TickCount & Int32.MaxValue).ToString();
		return Int32.Parse(n.Substring(0, Mathf.Min(n.Length, 8)));
	}
	
	public static void SetRandomWorldSeed()
	{
		SetWorldSeed(0);
	}
	
	/// <summary>
	/// Zero selects a random seed; every other value, negative ones included, is stored as a custom
	/// seed.
	/// </summary>
	public static void SetWorldSeed(int seed)
	{
		if(seed == 0)
		{
			StrandedWorld.WORLD_SEED = GetRandowWorldSeed();
			Debug.Log("StrandedWorld::SetWorldSeed:: Random [" + StrandedWorld.WORLD_SEED + "]");
		}
		else
		{
			StrandedWorld.WORLD_SEED = seed;
			Debug.Log("StrandedWorld::SetWorldSeed:: Custom [" + StrandedWorld.WORLD_SEED + "]");
		}
	}
	
	/// <summary>
	/// Uses at most the first 8 characters, e.g. "123456789" becomes 12345678. Null, empty or
	/// unparsable input ends up as 0, which selects a random seed.
	/// </summary>
	public static void SetWorldSeed(string seedValue)
	{
		if(String.IsNullOrEmpty(seedValue))
		{
			SetWorldSeed(0);
			return;
		}
		
		string seedOut = seedValue.Substring(0, Mathf.Min(seedValue.Length, 8));
		
		int seedIn = 0;
		if(!Int32.TryParse(seedOut, out seedIn))
		{
			// Default to 0, meaning allow the game to choose its own.
			Debug.LogWarning("StrandedWorld::SetWorldSeed:: Could not parse seed value. Seed likely contains invalid characters.");
		}
		
		SetWorldSeed(seedIn);
	}
	
	/// <summary>
	/// Seed = WORLD_SEED + (angle in whole degrees around the origin on XZ + whole distance) ×
	/// (addedValue + 1). For example, WORLD_SEED 1000 with position (10, 0, 10) gives 45 + 14 = 59,
	/// so the seed is 1059 for addedValue 0 and 1118 for addedValue 1. The same inputs always give
	/// the same Random.
	/// </summary>
	public Random GenerateLocalSeed(Vector3 objectPosition, int addedValue = 0)
	{
		Vector3 position = Vector3.zero;
		Vector3 currPos = new Vector3(objectPosition.x, 0, objectPosition.z);
		
		float deg = (Mathf.Atan2(currPos.z - position.z, currPos.x - position.x) * 180.0f / Mathf.PI);
		int dist = (int)Vector3.Distance(position, currPos);
		
		addedValue += 1;
		return new Random(StrandedWorld.WORLD_SEED + ((int)deg + dist) * addedValue);
	}
    #endregion Singleton Methods
    
    #region ISaveable / ILoadable
    /// <summary>
    /// Writes the seed and each player's position (plus ZoneId when the player is in a zone). It
    /// then hard-saves every loaded zone, which keeps the zone loaded and its objects alive, so the
    /// lookup holds current objects before all entries are written as "[i]Zone". Shelter count and
    /// shelter/Wollie placement follow.
    /// </summary>
    public JObject Save()
    {
        JObject data = new JObject();
        
        data.AddField("WorldSeed", WORLD_SEED.Serialize());

		// Players
        JObject playersData = new JObject();
        for(int i = 0; i < PlayerRegistry.AllPlayers.Count; i++)
        {
            IPlayer player = PlayerRegistry.AllPlayers[i];
            JObject playerInfoData = new JObject();
            playerInfoData.AddField("Position", player.transform.position.Serialize());
            Zone playerZone = GetZone(player.transform.position);
            if(playerZone != null)
                playerInfoData.AddField("ZoneId", playerZone.Id.Serialize());
            playersData.AddField(string.Format("[{0}]Player", i), playerInfoData);
        }
        data.AddField("PlayersData", playersData);
        
        // Zones
		foreach(Zone zone in Zones)
        {
            if(zone.Loaded == true)
            {
                SaveZone(zone, false, true);
            }
        }

        JObject zonesData = new JObject();
        int zoneIndex = 0;
		// LoadObjects matches these entries to zones by position, so they must come out in the
		// zone index order in which LoadObjects added them.
		_zoneSavedObjectsLookup.Slinq().ForEach((zone) => {
			zonesData.AddField("[" + zoneIndex + "]Zone", zone.Value);
			zoneIndex++;
		});
		
        data.AddField("Zones", zonesData);

        data.AddField("ShelterCount", ShelterCount.Serialize());
        
        JObject footersData = new JObject();
        {
            // Shelters are numbered from 1 in zone index order. Wollie stays -1 when no zone has
            // one, and if several zones do, the last one wins.
            int index = 1;
            int wollieIndex = -1;
            for(int i = 0; i < StrandedWorld.Instance.Zones.Length; i++)
            {
                Zone zone = StrandedWorld.Instance.Zones[i];
            
                if(zone.HasShelter == true)
                {
                    footersData.AddField("Shelter" + index, zone.ShelterType);
                    footersData.AddField("Shelter" + index + "_zone", i);
                    
                    index++;
                }
            
                if(zone.HasWollie == true)
                {
                    wollieIndex = i;
                }
            }
            
            footersData.AddField("Wollie", wollieIndex);
        }
        data.AddField("Shelters", footersData);
        
        return data;
    }
    
    /// <summary>
    /// Does nothing: the data written by Save is read by LoadObjects and LoadWorld_Sequence
    /// instead.
    /// </summary>
    public void Load(JObject data)
    {
    }
	
	public float LoadWorld_Async(JObject data)
	{
		return Timing.WaitUntilDone(LoadWorld(data));
	}
    
    private CoroutineHandle LoadWorld(JObject data)
    {
        return Timing.RunCoroutine(LoadWorld_Sequence(data));
    }
    
    /// <summary>
    /// Saved-game path. It runs the same first steps as creation, but shelters come from the save
    /// through LoadObjects, and ShelterCount is restored here. The zone nearest each saved player
    /// position is then loaded in turn, with older single-player saves falling back to
    /// LegacyUtilities. Polling first runs after 0.3 s.
    /// </summary>
    public IEnumerator<float> LoadWorld_Sequence(JObject data)
	{
		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_WORLD"));
		yield return 0f;
		
        LoadWorld();

		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_OBJECTS"));
		yield return 0f;
		
        LoadObjects();
		
		EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_CURRENT_ZONE"));
		yield return 0f;
        
        InitializeZones();

        JObject shelterCountData = data.GetField("ShelterCount");
        if(shelterCountData != null)
        {
            ShelterCount = shelterCountData.GetValue<int>();
        }
        
        JObject playersData = data.GetField("PlayersData");
        if(playersData != null && !playersData.IsNull())
        {
            for(int i = 0; i < playersData.Children.Count; i++)
            {
                JObject playerData = playersData.Children[i];
            
                JObject positionData = playerData.GetField("Position");
                if(positionData != null)
                {
                    Vector3 position = JSerializer.Deserialize<Vector3>(positionData);
                    // Each yield waits for that player's zone to finish loading; a zone that is
                    // already loaded is skipped inside LoadStartingZone.
                    yield return LoadStartingZone(position);
                }
            }
        }
        else
        {
            Vector3 position;
            if(LegacyUtilities.LoadStrandedWorldPlayerPosition_PreCoop(data, out position))
            {
                yield return LoadStartingZone(position);
            }
        }
        
        OnWorldGenerated();
		SubscribeToZoneLoaderEvents();
		InvokeRepeating("PollZones", 0.3f, 0.3f);
		
		Debug.Log("StrandedWorld::LoadWorld_Sequence:: Loaded world.");
    }

	/// <summary>
	/// Returns the MEC wait value for the zone's load, or 0 when the nearest zone is already loaded
	/// or no zone was found.
	/// </summary>
	private float LoadStartingZone(Vector3 position)
	{
		Zone zone = FindClosestZone(position);
		if(zone != null)
		{
			if(!zone.Loaded)
			{
				return Timing.WaitUntilDone(Timing.RunCoroutine(LoadStartingZone_Sequence(zone)));
			}
		}
		else
		{
			Debug.LogError("StrandedWorld::LoadStartingZone:: Something went wrong. No zone was found.");
		}
		
		return 0f;
	}
	
	/// <summary>
	/// Handles only zones with saved Objects, loading them in Faster mode and raising ZoneEntered
	/// afterwards. A zone without Objects is still entered, but only an error is logged and it
	/// stays unloaded.
	/// </summary>
	private IEnumerator<float> LoadStartingZone_Sequence(Zone zone)
	{
		JObject zoneData = GetZoneData(zone);
		if(zoneData != null)
		{
			zone.Enter();

			JObject zoneObjectData = zoneData.GetField("Objects");
			if(zoneObjectData != null && !zoneObjectData.IsNull())
			{
                var mode = _zoneLoader.ObjectProcessingMode;
                _zoneLoader.ObjectProcessingMode = ZoneLoader.EObjectProcessingMode.Faster;
				
				zone.LoadImpostors(zoneObjectData);
				
				yield return _zoneLoader.LoadZone_Async(zone, zoneData);
				OnZoneEntered(zone);

                _zoneLoader.ObjectProcessingMode = mode;
			}
			else
			{
				Debug.LogError("StrandedWorld::LoadStartingZone_Sequence:: Zone [" + zone.ZoneName + "] [Objects] field is null or empty.");
			}
		}
		else
		{
			Debug.LogError("StrandedWorld::LoadStartingZone_Sequence:: Something went wrong. Zone [" + zone.ZoneName + "] data is null or empty.");
		}
	}
	#endregion ISaveable / ILoadable
}
