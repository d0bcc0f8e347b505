/*
 * Checks that two foundations snapped together share one structure and that the structure survives
 * its zone being saved and loaded again. The first foundation is placed directly. The second is
 * run through Placing with a ghost transform and a downward ray so it snaps to the first's free
 * connector, and is then placed. Streaming.LeaveAndReturn unloads and reloads the centre zone,
 * after which the single structure is read back from the zone's save container. The test then
 * checks the pieces' order by reference id, their parenting and back-references, the snapped
 * position, and which connectors are still free.
 */
using System.Linq;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Terrain;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class StructureTests : EngineTest
	{
		/// <summary>
		/// Prefabs.GetPrefab and CreatePrefabFromId look prefabs up by these ids; FoundationPrefab
		/// also writes each id onto its prefab's PrefabId.
		/// </summary>
		private const string STRUCTURE_ID = "1835939c-2939-448b-ac26-80eb5fb6a22e";
		private const string FOUNDATION_ID = "6985945c-9090-494d-823a-d73f913c46e5";

		/// <summary>
		/// Resets the player registry and the game state before the base disposal runs, so the next
		/// test does not start with them set.
		/// </summary>
		public override void Dispose()
		{
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		/// <summary>
		/// The foundation prefab: a 2×2 box on the constructions layer, its own connector, one
		/// free connector 2 units east on the connector layer, and the structure prefab.
		/// </summary>
		private static void FoundationPrefab()
		{
			var structure = Prefabs.GetPrefab(STRUCTURE_ID);
			structure.PrefabId = STRUCTURE_ID;
			var piece = (Construction_FOUNDATION)Prefabs.GetPrefab(FOUNDATION_ID);
			piece.PrefabId = FOUNDATION_ID;
			BuildingTests.ComposeFoundation(piece, structure.gameObject);
		}

		[Fact]
		public void StructureIsSavedWithItsZoneAndLoadedWithItsPiecesAndConnectors()
		{
			var player = new GameObject("Player").transform;
			Zone centre = Streaming.World(player).Zones[12];
			FoundationPrefab();
			var first = (Construction_FOUNDATION)Prefabs.CreatePrefabFromId(FOUNDATION_ID);
			first.transform.position = new Vector3(10f, 0f, 10f);
			first.Place();
			var second = (Construction_FOUNDATION)Prefabs.CreatePrefabFromId(FOUNDATION_ID);
			var ghost = new GameObject("Ghost").transform;
			ghost.position = new Vector3(12.1f, 0f, 10.2f);
			second.gameObject.SetActive(false);
			// The first piece stands at (10, 0, 10), so its free connector lies 2 units east at x
			// = 12. The ghost at (12.1, 0, 10.2) is near enough for Placing to report a snap, and
			// the ray starts 3 units above that connector.
			Assert.True(second.Placing(ghost, new PrinelixRay(new Vector3(12f, 3f, 10f), Vector3.down, 5f), 0f));
			// The piece takes the ghost's position after Placing; the reload later finds it at
			// exactly (12, 0, 10), not the ghost's starting (12.1, 0, 10.2).
			second.transform.position = ghost.position;
			second.gameObject.SetActive(true);
			second.Place();
			Assert.Same(first.Structure, second.Structure);
			// The ids are read before leaving, because after the reload the pieces are new objects
			// that can only be matched by reference id.
			string firstId = first.ReferenceId, secondId = second.ReferenceId;

			Streaming.LeaveAndReturn(player, centre);

			var structure = centre.SaveContainer.GetComponentsInChildren<Construction_STRUCTURE>().Single();
			Assert.Equal(new[] { firstId, secondId }, structure.Constructions.Select(c => c.ReferenceId));
			Assert.All(structure.Constructions, c => Assert.Same(structure.transform, c.transform.parent));
			Assert.All(structure.Constructions, c => Assert.Same(structure, c.Structure));
			Assert.Equal(new Vector3(12f, 0f, 10f), structure.Constructions[1].transform.position);
			// The first piece's east connector now holds the second piece, so it is no longer
			// valid for snapping and lists only the second's id. The second piece's own connector
			// stays valid.
			Connector east = structure.Constructions[0].MyConnectors[0];
			Assert.False(east.IsValid);
			Assert.Equal(new[] { secondId }, east.Constructions.Select(c => c.ReferenceId));
			Assert.True(structure.Constructions[1].MyConnectors[0].IsValid);
		}
	}
}
