using System.Linq;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Terrain;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class StorageTests : EngineTest
	{
		private const string STORAGE_ID = "c41d7a2b-9e58-4f03-b6a1-7d2e5c9f8b13";
		private const string ROCK_ID = "cc6a8536-e29a-45b9-a6cf-8259c3d466cf";

		/// <summary>
		/// A crate from its prefab (two slots, items kept under the crate) and rocks from theirs.
		/// </summary>
		private static Interactive_STORAGE Crate()
		{
			var prefab = (Interactive_STORAGE)Prefabs.GetPrefab(STORAGE_ID);
			var slots = new SlotStorage();
			HandsRig.Set(slots, "_slotCount", 2);
			HandsRig.Set(slots, "_storageContainer", prefab.transform);
			HandsRig.Set(prefab, "_slotStorage", slots);
			Prefabs.GetPrefab(ROCK_ID).GetComponent<InteractiveObject>().CraftingType.InteractiveType = InteractiveType.CRAFTING_ROCK;
			return (Interactive_STORAGE)Prefabs.CreatePrefabFromId(STORAGE_ID);
		}

		private static int[] Counts(Interactive_STORAGE crate)
		{
			return ((SlotStorage)crate.GetSlotStorage()).SlotData.Select(slot => slot.Objects.Count).ToArray();
		}

		public override void Dispose()
		{
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		[Fact]
		public void CrateContentsAreSavedWithItsZoneAndComeBackWhenItIsOpened()
		{
			var player = new GameObject("Player").transform;
			Zone centre = Streaming.World(player).Zones[12];
			Interactive_STORAGE crate = Crate();
			crate.transform.SetParent(centre.SaveContainer, false);
			crate.transform.position = new Vector3(10f, 0f, 10f);
			var storage = crate.GetSlotStorage();
			var rocks = Enumerable.Range(0, 6).Select(i => (InteractiveObject)Prefabs.CreatePrefabFromId(ROCK_ID)).ToArray();
			foreach (var rock in rocks)
				storage.Push(rock);
			Assert.Equal(new[] { 4, 2 }, Counts(crate));
			storage.Pop(rocks[5]);
			Assert.False(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK)));

			// The zone is saved and loaded twice; the crate is not opened in between, so its
			// second save must keep the contents it was loaded with.
			Streaming.LeaveAndReturn(player, centre);
			Interactive_STORAGE loaded = centre.SaveContainer.GetComponentInChildren<Interactive_STORAGE>();
			Assert.Equal(new[] { 0, 0 }, Counts(loaded));
			Streaming.LeaveAndReturn(player, centre);
			loaded = centre.SaveContainer.GetComponentInChildren<Interactive_STORAGE>();

			loaded.GetSlotStorage().Open();
			Engine.Frame();

			Assert.Equal(new[] { 4, 1 }, Counts(loaded));
			Assert.Equal(rocks.Take(5).Select(r => r.ReferenceId), loaded.GetSlotStorage().Storage.Select(r => r.ReferenceId));
			Assert.All(loaded.GetSlotStorage().Storage, r => Assert.Same(loaded.transform, r.transform.parent));
		}
	}

	/// <summary> The generated world and a player walking out of the centre zone and back. </summary>
	internal static class Streaming
	{
		public static StrandedWorld World(Transform player)
		{
			Game.State = GameState.NewGame_Create;
			WorldScene.CreateWorldFiles("4242");
			var world = WorldScene.Compose(player);
			bool generated = false;
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);
			return world;
		}

		/// <summary> The centre zone is saved and unloaded, then loaded again. </summary>
		public static void LeaveAndReturn(Transform player, Zone centre)
		{
			player.position = new Vector3(StrandedWorld.ZONE_SIZE, 0f, 0f);
			WorldScene.RunUntil(() => !centre.Loaded);
			Engine.Frame();
			player.position = Vector3.zero;
			WorldScene.RunUntil(() => centre.Loaded);
			Engine.Frame();
		}
	}
}
