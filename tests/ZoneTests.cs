/*
 * Generates a world from a fixed seed, then checks that a zone's saveable objects vanish when the
 * player moves one zone east, return to the same positions when the player comes back, and match
 * what a fresh generation of that zone places.
 */
using System.Linq;
using Prinelix.Terrain;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class ZoneTests : EngineTest
	{
		/// <summary>
		/// Sorting by x, then z, makes comparisons independent of the order objects sit in the save
		/// container.
		/// </summary>
		private static Vector3[] Placements(Zone zone)
		{
			return zone.SaveContainer.GetComponentsInChildren<SaveablePrefab>().Select(o => o.transform.position).OrderBy(p => p.x).ThenBy(p => p.z).ToArray();
		}

		public override void Dispose()
		{
			// Resetting the shared registry and game state keeps them from leaking into later
			// tests.
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		[Fact]
		public void ZonesStreamOutSavedAndBackLoadedWithTheSeedsPlacements()
		{
			Game.State = GameState.NewGame_Create;
			WorldScene.CreateWorldFiles("4242");
			var player = new GameObject("Player").transform;
			var world = WorldScene.Compose(player);
			bool generated = false;
			// Subscribing before CreateWorld means a completion raised during that call is not
			// missed.
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);

			Zone centre = world.Zones[12];
			Zone east = world.Zones[13];
			Vector3[] placed = Placements(centre);
			Assert.NotEmpty(placed);

			// Walking east unloads the centre zone (saved, objects gone) and loads the next one.
			player.position = new Vector3(StrandedWorld.ZONE_SIZE, 0f, 0f);
			WorldScene.RunUntil(() => !centre.Loaded && east.Loaded);
			Engine.Frame();
			Assert.Empty(Placements(centre));
			Assert.NotEmpty(Placements(east));

			// Coming back loads the saved objects where they were.
			player.position = Vector3.zero;
			WorldScene.RunUntil(() => centre.Loaded);
			Assert.Equal(placed, Placements(centre));

			// The same seed places the same objects again.
			Assert.True(new ZoneLoader().GenerateZone(centre));
			Assert.Equal(placed, centre.GeneratedObjects.Select(o => o.Position).OrderBy(p => p.x).ThenBy(p => p.z).ToArray());
		}
	}
}
