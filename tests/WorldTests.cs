/*
 * Builds a small game world in a test scene and checks that starting a new game writes the world
 * files and then generates the centre island. CreateWorldFiles writes the seed and the maps to
 * disk first. Compose then assembles a StrandedWorld with 25 zones and registers one stub player,
 * and the test drives engine frames until the world reports it is generated. The static game state
 * and player registry are shared across tests, so the test class sets them in its constructor and
 * clears them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Terrain;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// What the game scene holds for the world: 25 zones (each a terrain and a save container)
	/// in rows of five, the procedural object rules and one player.
	/// </summary>
	internal static class WorldScene
	{
		public const string OBJECT_PREFAB_ID = "3f1c2a9e-5b7d-4e21-9c0a-6d8e2f41b7a3";

		/// <summary>
		/// Assigns a field by name through the scene builder, for fields the scene would otherwise
		/// fill in.
		/// </summary>
		public static void Set(object target, string field, object value)
		{
			Prinelix.Example.SceneBuilder.Set(target, field, value);
		}

		/// <summary> The world folder and maps a new game starts from (the cartographer's part). </summary>
		public static void CreateWorldFiles(string seed)
		{
			// The seed must be set before CreateWorld, because the world files are written from
			// it.
			StrandedWorld.SetWorldSeed(seed);
			World.CreateWorld();
			Assert.True(World.SaveWorld().Succeeded);
		}

		public static StrandedWorld Compose(Transform player)
		{
			// Clears any players left from earlier tests, so the registry holds only this player.
			PlayerRegistry.Reset();
			Game.PlayerCount = 1;
			PlayerRegistry.Add(player.gameObject.AddComponent<ZonePlayer>());
			return Compose();
		}

		/// <summary> The world and its zones without a player (the players come with the game). </summary>
		public static StrandedWorld Compose()
		{
			var worldObject = new GameObject("World");
			// The object stays inactive while components are added and wired, so Unity defers
			// their Awake until activation at the end of Compose.
			worldObject.SetActive(false);
			var world = worldObject.AddComponent<StrandedWorld>();
			world.SaveDynamicContainer = new GameObject("SaveDynamicContainer").transform;
			world.ProceduralObjectsManager = worldObject.AddComponent<ProceduralObjectManager>();

			var prefab = Prefabs.GetPrefab(OBJECT_PREFAB_ID);
			// Gives the prefab the same id it was looked up by.
			prefab.PrefabId = OBJECT_PREFAB_ID;
			// The shelter rule has 8 entries, a chance of 100 and at most 1 object. The biome rule
			// has 1 entry, a chance of 40 and at most 6 objects.
			var shelters = Rule(worldObject, prefab, 8, 100, 16, 1);
			var objects = Rule(worldObject, prefab, 1, 40, 16, 6);
			Set(world.ProceduralObjectsManager, "_sheltersGeneration", shelters);
			Set(world.ProceduralObjectsManager, "_biomeGeneration", new List<BiomeCategory> { new BiomeCategory { Biome = Zone.BiomeType.RANDOM, ProceduralObjects = new List<ZoneObjects> { objects } } });
			Set(world.ProceduralObjectsManager, "_objectGeneration", new List<ObjectCategory>());

			world.Zones = new Zone[25];
			for (int y = 0; y < 5; y++)
			{
				for (int x = 0; x < 5; x++)
				{
					var zoneObject = new GameObject("Zone_" + x + "_" + y);
					zoneObject.SetActive(false);
					// Zones are centred on the origin: x and y run from 0 to 4, so the offsets run
					// from -2 to +2 zone sizes. Zone (2,2) sits at (0,0,0).
					zoneObject.transform.position = new Vector3((x - 2) * StrandedWorld.ZONE_SIZE, 0f, (y - 2) * StrandedWorld.ZONE_SIZE);
					var terrain = new GameObject("Terrain").AddComponent<UnityEngine.Terrain>();
					terrain.terrainData = new TerrainData { heightmapResolution = 257, size = new Vector3(250f, 150f, 250f) };
					terrain.transform.parent = zoneObject.transform;
					// Shifting by half of the 250 m terrain width puts the zone's position at the
					// terrain's middle.
					terrain.transform.localPosition = new Vector3(-125f, StrandedWorld.TERRAIN_Y_POSITION, -125f);
					var zone = zoneObject.AddComponent<Zone>();
					Set(zone, "_terrain", terrain);
					zone.SaveContainer = new GameObject("SaveContainer").transform;
					zone.SaveContainer.parent = zoneObject.transform;
					// The zone is activated only once its terrain and save container are set.
					zoneObject.SetActive(true);
					// The index is y*5+x, so row 2, column 2 lands at index 12, which is the
					// centre zone.
					world.Zones[y * 5 + x] = zone;
				}
			}

			worldObject.SetActive(true);
			return world;
		}

		/// <summary> A procedural rule placing the prefab anywhere under 15 m. </summary>
		private static ZoneObjects Rule(GameObject host, SaveablePrefab prefab, int entries, int chance, int density, int max)
		{
			var rule = host.AddComponent<ZoneObjects>();
			var list = new ZoneObject[entries];
			for (int i = 0; i < entries; i++)
			{
				list[i] = new ZoneObject();
				Set(list[i], "_obj", prefab);
			}
			Set(rule, "_objects", list);
			rule.generationType = ZoneGenerationType.Procedural;
			rule.maxObjectCount = max;
			rule.spawnChance = chance;
			rule.detailAmountFactor = density;
			rule.minHeight = -200f;
			rule.maxHeight = 15f;
			rule.minSteepness = -1f;
			rule.maxSteepness = 90f;
			return rule;
		}

		/// <summary> Runs frames until the condition holds (at most the given count). </summary>
		public static void RunUntil(Func<bool> condition, int frames = 600)
		{
			// The loop stops at the first frame where the condition holds. The assert after it
			// fails the test if the frame budget ran out first.
			for (int i = 0; i < frames && !condition(); i++)
			{
				Engine.Frame();
			}
			Assert.True(condition());
		}
	}

	/// <summary> A player as far as the world needs one: where it stands. </summary>
	internal class ZonePlayer : MonoBehaviour, IPlayer
	{
		public int Id { get; set; }
		public int Gender { get; set; }
		/// <summary>
		/// This stub exposes no player subsystems, and its Save and Load keep no data.
		/// </summary>
		public PlayerCamera PlayerCamera => null;
		public Movement Movement => null;
		public Rewired.Player Input => null;
		public PlayerUI PlayerUI => null;
		public Character Character => null;
		public Statistics Statistics => null;
		public Inventory Inventory => null;
		public Holder Holder => null;
		public Crafter Crafter => null;
		public GameInputController GameInput => null;
		public Audio Audio => null;
		public DeveloperMode DeveloperMode => null;
		public PlayerSkills PlayerSkills => null;
		public global::PlayerExperience PlayerExperience => null;
		public Renmelia.SpyGlass SpyGlass => null;
		public global::Achievements Achievements => null;
		public void InitializeComponents() { }
		public void SetInput(Rewired.Player input) { }
		public void SetCamera(PlayerCamera playerCamera) { }
		public void SetUI(PlayerUI playerUI) { }
		public JObject Save() { return new JObject(); }
		public void Load(JObject data) { }
	}

	public class WorldTests : EngineTest
	{
		public WorldTests()
		{
			// Every test in this class starts in the new-game creation state.
			Game.State = GameState.NewGame_Create;
		}

		public override void Dispose()
		{
			// Resets the shared static state so that later tests do not inherit this player or
			// game state.
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		[Fact]
		public void NewGameCreatesSavesAndBuildsTheWorld()
		{
			WorldScene.CreateWorldFiles("12345678999");

			// The eleven-digit seed string is expected to come out as 12345678, both in memory and
			// in the saved seed file.
			Assert.Equal(12345678, StrandedWorld.WORLD_SEED);
			using (var file = File.OpenRead(Path.Combine(FilePath.WORLD_FOLDER, World.WORLD_SEED_FILENAME)))
			{
#pragma warning disable SYSLIB0011
				Assert.Equal(12345678, (int)new BinaryFormatter().Deserialize(file));
#pragma warning restore SYSLIB0011
			}
			// One folder per zone, so 5×5 gives 25.
			Assert.Equal(25, Directory.GetDirectories(FilePath.WORLD_FOLDER).Length);
			Assert.True(Maps.ValidateMapFolder(Path.Combine(FilePath.WORLD_FOLDER, "2_2", "MAP_INTERNAL_PROCEDURAL_2_2"), "MAP_INTERNAL_PROCEDURAL_2_2"));

			var player = new GameObject("Player").transform;
			var world = WorldScene.Compose(player);
			bool generated = false;
			// The handler is subscribed before CreateWorld, so the completion event cannot be
			// missed.
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);

			Zone centre = world.Zones[12];
			Assert.Equal(Zone.BiomeType.ISLAND_SMALL, centre.Biome);
			Assert.Equal("INTERNAL_PROCEDURAL_2_2", centre.Id);
			Assert.Equal(MapNameGenerator.GenerateRandomMapName(12), centre.ZoneName);
			// The island rises above the sea at the middle of the centre zone.
			Assert.True(world.GetHeight(Vector3.zero) > 0f);
			Assert.True(centre.Loaded);
			Assert.NotEmpty(centre.SaveContainer.GetComponentsInChildren<SaveablePrefab>());
		}
	}
}
