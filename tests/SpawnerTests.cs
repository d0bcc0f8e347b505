using System.Collections.Generic;
using System.Linq;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Serialization;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class SpawnerTests : EngineTest
	{
		private const string LOOT_SPAWNER_ID = "8b2e4f61-0c3a-4d9e-a7b5-1f6c2d8e9a40";
		private const string STORAGE_ID = "c41d7a2b-9e58-4f03-b6a1-7d2e5c9f8b13";

		public override void Dispose()
		{
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		/// <summary> A world of seed 4242 whose shelters are the loot spawner below, with the detail spawner manager. </summary>
		private static StrandedWorld World(Transform player, LootContainerSpawner shelterPrefab)
		{
			Game.State = GameState.NewGame_Create;
			WorldScene.CreateWorldFiles("4242");
			var world = WorldScene.Compose(player);
			SeaLifeTests.FishSpawners();
			foreach (var entry in world.ProceduralObjectsManager.SheltersGeneration.Objects)
			{
				WorldScene.Set(entry, "_obj", shelterPrefab);
			}
			bool generated = false;
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);
			return world;
		}

		/// <summary> A shelter's loot spawner: three spawn points, each rolling for one storage crate. </summary>
		private static LootContainerSpawner LootSpawnerPrefab()
		{
			var crate = (Interactive_STORAGE)Prefabs.GetPrefab(STORAGE_ID);
			crate.PrefabId = STORAGE_ID;
			var slots = new SlotStorage();
			WorldScene.Set(slots, "_slotCount", 4);
			WorldScene.Set(slots, "_storageContainer", crate.transform);
			WorldScene.Set(crate, "_slotStorage", slots);

			var spawner = (LootContainerSpawner)Prefabs.GetPrefab(LOOT_SPAWNER_ID);
			spawner.PrefabId = LOOT_SPAWNER_ID;
			var spawns = new List<LootContainerSpawner.Spawn>();
			for (int i = 0; i < 3; i++)
			{
				var point = new GameObject("Point" + i).transform;
				point.SetParent(spawner.transform, false);
				point.localPosition = new Vector3(i * 3f, 0f, 0f);
				spawns.Add(new LootContainerSpawner.Spawn { position = point, containers = new[] { new LootContainerSpawner.Container { prefab = crate.gameObject, rarity = 75f } } });
			}
			WorldScene.Set(spawner, "_containerSpawn", spawns);
			WorldScene.Set(spawner, "IsOnShipwreck", false);
			return spawner;
		}

		private static Vector3[] Crates(Transform container)
		{
			return container.GetComponentsInChildren<Interactive_STORAGE>().Select(s => s.transform.position).OrderBy(p => p.x).ToArray();
		}

		[Fact]
		public void ShelterLootIsPlacedBySeedAndKeptThroughSaveAndLoad()
		{
			var player = new GameObject("Player").transform;
			var prefab = LootSpawnerPrefab();
			var world = World(player, prefab);
			// The seed gives the zone south of the start a shelter.
			Zone shelter = world.Zones[7];
			player.position = shelter.transform.position;
			WorldScene.RunUntil(() => shelter.Loaded);
			Engine.Frame();
			var spawner = shelter.SaveContainer.GetComponentInChildren<LootContainerSpawner>();
			Vector3[] placed = Crates(shelter.SaveContainer);
			Assert.InRange(placed.Length, 1, 2);

			// The same seed and spot roll the same spawn points again.
			var elsewhere = new GameObject("Elsewhere").transform;
			Object.Instantiate(prefab, spawner.transform.position, spawner.transform.rotation, elsewhere);
			Engine.Frame();
			Assert.Equal(placed, Crates(elsewhere));
			Object.Destroy(elsewhere.gameObject);

			// Leaving saves the shelter; coming back loads the crates once, still tracked by the spawner.
			player.position = Vector3.zero;
			WorldScene.RunUntil(() => !shelter.Loaded);
			Engine.Frame();
			player.position = shelter.transform.position;
			WorldScene.RunUntil(() => shelter.Loaded);
			Engine.Frame();
			Assert.Equal(placed, Crates(shelter.SaveContainer));
			int scavenged = 0;
			EventManager.AddListener<ScavengedShelterEvent>(e => scavenged++);
			foreach (var crate in shelter.SaveContainer.GetComponentsInChildren<Interactive_STORAGE>())
			{
				crate.GetSlotStorage().Open();
			}
			Assert.Equal(1, scavenged);
		}

		[Fact]
		public void DetailSpawnersFillTheCellsAroundThePlayerOnceTheWorldIsMade()
		{
			World(new GameObject("Player").transform, LootSpawnerPrefab());

			// Each spawner is copied for the player; the fish spawner's copy puts a fish in each of its nine cells.
			var manager = Object.FindObjectOfType<PlayerDetailSpawnerManager>();
			Assert.Equal(3, manager.GetComponentsInChildren<FishSpawner>().Length);
			Assert.Equal(9, manager.GetComponentsInChildren<FishBase>(true).Length);
		}

		[Fact]
		public void EvenSpawnerFillsEachCellWithAFullGridAndFollowsAPlayerWhoJumpsAway()
		{
			var player = new GameObject("Player").transform;
			Game.State = GameState.NewGame_Create;
			WorldScene.CreateWorldFiles("4242");
			var world = WorldScene.Compose(player);
			// The fish spawner places sixteen fish evenly instead of one at random.
			var manager = SeaLifeTests.FishSpawners();
			var fish = ((FishSpawner)manager.Fish_Spawner).CellObjectsSettings[0];
			WorldScene.Set(fish, "_distributionType", DistributionType.Even);
			WorldScene.Set(fish, "_maximumInstances", 16);
			bool generated = false;
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);

			// Sixteen evenly placed fish make a 4 by 4 grid in each of the nine cells.
			Assert.Equal(9 * 16, manager.GetComponentsInChildren<FishBase>(true).Length);

			// A player who jumps past every cell gets the grid rebuilt around them at the next check.
			player.position = new Vector3(500f, 0f, 500f);
			Engine.Run(120);
			Assert.Equal(9 * 16, manager.GetComponentsInChildren<FishBase>(true).Count(f => Vector3.Distance(f.transform.position, player.position) < 45f));
		}
	}
}
