/*
 * Exercises the game scene's sea life: a hand-built shark against a swimmer and against walls,
 * shark managers kept around the player across a save and load, and a fish trap whose timer
 * survives a save. Objects are wired through SurvivalRig.Set while inactive and then activated.
 * Random.InitState(3) seeds Unity's random generator, so the shark's random rolls repeat on every
 * run. The save tests build the scene twice, resetting Engine, input and PlayerRegistry between
 * the saved half and the loaded half.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Prinelix.Tests
{
	public class SeaLifeTests : EngineTest
	{
		/// <summary>A shark as its prefab holds it: body, animation, mouth, health and its events.</summary>
		private static Piscus_Creature Shark(Vector3 position, Transform parent = null)
		{
			var root = new GameObject("Shark");
			// Kept inactive while wired. With a null parent, SetParent leaves the shark at the
			// scene root.
			root.SetActive(false);
			root.transform.SetParent(parent);
			root.transform.position = position;
			var shark = root.AddComponent<Piscus_Creature>();
			var animation = root.AddComponent<Piscus_Animation>();
			var model = new GameObject("Model");
			model.transform.SetParent(root.transform);
			SurvivalRig.Set(animation, "_animationModel", model.transform);
			var mouth = new GameObject("Mouth");
			mouth.transform.SetParent(root.transform);
			// One unit ahead of the shark's centre. It serves as both the mouth point and the
			// mouth player position.
			mouth.transform.localPosition = Vector3.forward;
			var interactive = root.AddComponent<InteractiveObject>();
			interactive.HealthPoints = 500f;
			SurvivalRig.Set(shark, "_interactiveObject", interactive);
			SurvivalRig.Set(shark, "_rigidBody", root.AddComponent<Rigidbody>());
			SurvivalRig.Set(shark, "_animation", animation);
			SurvivalRig.Set(shark, "_mouthPosition", mouth.transform);
			SurvivalRig.Set(shark, "_mouthPlayerPosition", mouth.transform);
			SurvivalRig.Set(shark, "_canAttack", true);
			SurvivalRig.Set(shark, "_aggression", 100f);
			SurvivalRig.Set(shark, "_attackEventChance", 0f);
			// Engages within 25 units. The swimmer in the first test starts 2 up and 6 ahead,
			// about 6.3 units away.
			shark.EngagePlayerDistance = 25f;
			// Each event gets an empty UnityEvent of its own.
			shark.EnteredTargetProximity = new UnityEvent();
			shark.LeftTargetProximity = new UnityEvent();
			shark.AttackedPlayer = new UnityEvent();
			root.SetActive(true);
			return shark;
		}

		[Fact]
		public void SharkCirclesASwimmerBitesAndFleesRepellent()
		{
			Random.InitState(3);
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			player.gameObject.AddComponent<CharacterController>();
			// The player is flagged as in water by hand.
			player.Movement.inWater = true;
			player.transform.position = new Vector3(0f, -1f, 6f);
			Piscus_Creature shark = Shark(new Vector3(0f, -3f, 0f));

			// It circles until its attack points fill, turns on the swimmer and bites.
			Engine.Run(600);
			// A healthy player regenerates a little since the bite.
			Assert.InRange(player.Statistics.HealthPercent * Statistics.HEALTH_POINTS_MAXIMUM, 700f - 100f, 701f - 100f);

			// The repellent status effect turns the shark to fleeing within the following 120
			// frames.
			player.Statistics.ApplyStatusEffect(StatusEffect.SHARK_REPELLENT);
			Engine.Run(120);
			Assert.Equal(Piscus_Creature.PiscusBehaviour.Flee, shark.CurrentState);
		}

		[Fact]
		public void SharkCorneredBetweenTwoWallsTurnsAwayFromTheCloserOne()
		{
			Random.InitState(3);
			SurvivalRig.Scene();
			Piscus_Creature shark = Shark(new Vector3(0f, -3f, 0f));
			// The mask holds only layer 0, the default layer that the new walls are on.
			SurvivalRig.Set(shark, "_avoidanceMask", (LayerMask)1);
			// Each wall is 1 wide, so the near faces are 1.3 units to the left and 3.7 units to
			// the right: the left wall is the closer.
			foreach (float x in new[] { -1.8f, 4.2f })
			{
				var wall = new GameObject("Wall").AddComponent<BoxCollider>();
				wall.transform.position = new Vector3(x, -3f, 10f);
				wall.size = new Vector3(1f, 20f, 20f);
			}

			// Blocked on both sides for half a second, it turns right, away from the nearer wall.
			Engine.Run(110);
			// A forward.x above 0.5 means the heading has turned more than 30 degrees toward +x.
			// The message prints the heading on failure.
			Assert.True(shark.transform.forward.x > 0.5f, shark.transform.forward.ToString());
		}

		/// <summary>
		/// The player's detail spawner manager and its spawners, each filling its cells from a pool:
		/// the fish spawner places one fish (living from -10 to 0) in every cell, the others nothing.
		/// </summary>
		internal static PlayerDetailSpawnerManager FishSpawners()
		{
			var fish = new GameObject("Fish");
			// The fish prefab stays inactive, so the template itself never runs.
			fish.SetActive(false);
			var fishBase = fish.AddComponent<FishBase>();
			var fishingData = new FishingData { FishPrefab = fish.AddComponent<Interactive_FISH>() };
			SurvivalRig.Set(fishBase, "_fishingData", fishingData);
			SurvivalRig.Set(fishBase, "_fishTemplate", new RenderableWithLods { Renderable = new Renderable() });
			SurvivalRig.Set(fishBase, "_proxy", Proxy(fish));
			var settings = new CellObjectSettings<FishBase>();
			SurvivalRig.Set(settings, "_prefab", fishBase);
			// One instance per cell, rarity 100 and a minimum world height of -10.
			SurvivalRig.Set(settings, "_maximumInstances", 1);
			SurvivalRig.Set(settings, "_rarity", 100f);
			SurvivalRig.Set(settings, "_minimumWorldHeight", -10f);

			var manager = new GameObject("PlayerDetailSpawnerManager").AddComponent<PlayerDetailSpawnerManager>();
			// Only the fish spawner gets settings. Offsets 1, 2 and 3 give each spawner a distinct
			// hash offset.
			manager.Detail_Spawner = Spawner(1);
			manager.Fish_Spawner = Spawner(2, settings);
			manager.FishMid_Spawner = Spawner(3);
			return manager;
		}

		/// <summary>Spawners of one type keep apart by their hash offsets.</summary>
		private static FishSpawner Spawner(int hashOffset, params CellObjectSettings<FishBase>[] settings)
		{
			var spawner = new GameObject("FishSpawner").AddComponent<FishSpawner>();
			SurvivalRig.Set(spawner, "_hashOffset", hashOffset);
			// The one pool both creates and takes back the cell objects, and its pooled container
			// is the spawner's transform.
			var pool = new CellObjectPool<FishBase>();
			SurvivalRig.Set(pool, "_pooledContainer", spawner.transform);
			SurvivalRig.Set(spawner, "_cellObjectCreator", pool);
			SurvivalRig.Set(spawner, "_cellObjectDestroyer", pool);
			// The params array is copied into a new list, which is empty when no settings are
			// passed.
			SurvivalRig.Set(spawner, "_cellObjectsSettings", new System.Collections.Generic.List<CellObjectSettings<FishBase>>(settings));
			return spawner;
		}

		/// <summary>The proxy that draws a fish (caught or swimming) beside its owner.</summary>
		private static Rendering.RenderableProxy Proxy(GameObject owner)
		{
			var proxy = new GameObject("Proxy").AddComponent<Rendering.RenderableProxy>();
			proxy.transform.SetParent(owner.transform);
			SurvivalRig.Set(proxy, "_meshFilter", proxy.gameObject.AddComponent<MeshFilter>());
			SurvivalRig.Set(proxy, "_renderer", proxy.gameObject.AddComponent<MeshRenderer>());
			return proxy;
		}

		private static Constructing_TRAP_FISH Trap()
		{
			var root = new GameObject("Fish trap");
			// Inactive while wired, and placed 2 units below y 0.
			root.SetActive(false);
			root.transform.position = new Vector3(0f, -2f, 0f);
			root.AddComponent<Rigidbody>();
			var trap = root.AddComponent<Constructing_TRAP_FISH>();
			SurvivalRig.Set(trap, "_trapAssembled", new GameObject("Assembled"));
			SurvivalRig.Set(trap, "_trapDismantled", new GameObject("Dismantled"));
			SurvivalRig.Set(trap, "_proxy", Proxy(root));
			root.SetActive(true);
			return trap;
		}

		/// <summary>
		/// The game scene's sea life: the follower keeping spawn cells around the players, each
		/// rolled a shark's manager, and the object the creatures are kept under.
		/// </summary>
		private static void SeaLife()
		{
			new GameObject("PiscusInspectionManager").AddComponent<PiscusInspectionManager>();
			var prefabs = new GameObject("Prefabs");
			// The inactive parent keeps the shark template and its manager from running
			// themselves. The follower's only entry is that manager, at rarity 1.
			prefabs.SetActive(false);
			var manager = new GameObject("SharkManager").AddComponent<PiscusManager>();
			manager.transform.SetParent(prefabs.transform);
			SurvivalRig.Set(manager, "_piscusCreature", Shark(Vector3.zero, prefabs.transform).gameObject);
			var follower = new GameObject("PiscusFollower").AddComponent<PiscusFollower>();
			follower.Creatures = new[] { new PiscusFollower.CreatureToSpawn { CreatureObj = manager.gameObject, Rarity = 1f } };
		}

		private static int Spawned()
		{
			// Counts sharks under the inspection manager, inactive ones included.
			return Singleton<PiscusInspectionManager>.Instance.GetComponentsInChildren<Piscus_Creature>(true).Length;
		}

		[Fact]
		public void ManagersAroundThePlayerSpawnAfterContinueAsInANewGame()
		{
			WorldScene.CreateWorldFiles("4242");
			SeaLife();
			PlayerPrefabs.GameScene();
			ContinueTests.LoadLevel(GameState.NewGame_Create);
			Engine.Run(200);
			int managers = Object.FindObjectsOfType<PiscusManager>().Length;
			// After 200 frames there are as many sharks under the inspection manager as there are
			// managers.
			Assert.Equal(managers, Spawned());
			SaveManager.Save(GameMode.SinglePlayer);

			// The engine, input and player registry are reset, so the second game is composed
			// again before it is loaded from the save.
			Engine.Reset();
			Rewired.ReInput.StandIn.Reset();
			PlayerRegistry.Reset();
			SeaLife();
			PlayerPrefabs.GameScene();
			ContinueTests.LoadLevel(GameState.LoadGame);
			Engine.Run(200);
			// The loaded game has the same number of managers, each again matched by a shark.
			Assert.Equal(managers, Object.FindObjectsOfType<PiscusManager>().Length);
			Assert.Equal(managers, Spawned());
		}

		[Fact]
		public void SetFishTrapCatchesThreeGameHoursAfterItWasSetAcrossASave()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			FishSpawners();
			// One second per frame, so Engine.Run(n) spans n seconds.
			Engine.DeltaTime = 1f;
			Constructing_TRAP_FISH trap = Trap();
			Engine.Frame();
			// Interacting with the trap sets it.
			trap.Interact(player);

			// Two game hours (200 s) in, it is saved and loaded into a trap placed again.
			Engine.Run(200);
			Assert.False(trap.HasTrapped);
			// The save goes through its text form, so the loaded trap receives only what the JSON
			// carries.
			var saved = new Serialization.Json.JObject(trap.Save().ToString());
			Object.Destroy(trap.gameObject);
			LevelLoader.CurrentLoader = LevelLoader.Instance;
			// The trap is loaded while the level loader is flagged as loading, and the flag is
			// cleared one frame later.
			LevelLoader.CurrentLoader.IsLoading = true;
			Constructing_TRAP_FISH loaded = Trap();
			loaded.Load(saved);
			Engine.Frame();
			LevelLoader.CurrentLoader.IsLoading = false;

			// 200 s before the save plus 101 s after it passes the 300 s of three game hours at
			// 100 s each, so the catch is due.
			Engine.Run(101);
			Assert.True(loaded.HasTrapped);
		}
	}
}
