using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class BuildingTests : EngineTest
	{
		/// <summary>
		/// A 2×2 foundation as its prefab holds it: box collider, its own connector, one free
		/// connector 2 units east on the connector layer, and the structure prefab.
		/// </summary>
		private static Construction_FOUNDATION Foundation(GameObject structurePrefab)
		{
			var go = new GameObject("Foundation");
			go.SetActive(false);
			var piece = go.AddComponent<Construction_FOUNDATION>();
			ComposeFoundation(piece, structurePrefab);
			go.SetActive(true);
			return piece;
		}

		/// <summary>
		/// Fills in a foundation piece as its prefab holds it.
		/// </summary>
		internal static void ComposeFoundation(Construction_FOUNDATION piece, GameObject structurePrefab)
		{
			var go = piece.gameObject;
			go.layer = Layers.CONSTRUCTIONS;
			piece.CraftingType.InteractiveType = InteractiveType.BUILDING_FOUNDATION;
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(2f, 0.2f, 2f);
			var own = go.AddComponent<Connector>();
			HandsRig.Set(own, "_constructing", piece);
			HandsRig.Set(own, "_type", ConnectorType.FOUNDATION);

			var east = new GameObject("East");
			east.layer = Layers.CONNECTOR_FOUNDATION;
			east.transform.SetParent(go.transform);
			east.transform.localPosition = new Vector3(2f, 0f, 0f);
			east.AddComponent<SphereCollider>().radius = 0.3f;
			var eastConnector = east.AddComponent<Connector>();
			HandsRig.Set(eastConnector, "_constructing", piece);
			HandsRig.Set(eastConnector, "_type", ConnectorType.FOUNDATION);
			HandsRig.Set(eastConnector, "_isValid", true);

			HandsRig.Set(piece, "_myConnector", own);
			HandsRig.Set(piece, "_myConnectors", new[] { eastConnector });
			HandsRig.Set(piece, "_structurePrefab", structurePrefab);
			HandsRig.Set(piece, "_placementModifiers", new Prinelix.Crafting.PlacementModifier[0]);
			HandsRig.Set(piece, "_connectorLayerMask", (LayerMask)(1 << Layers.CONNECTOR_FOUNDATION));
			HandsRig.Set(piece, "_colliders", new Collider[] { box });
		}

		[Fact]
		public void PieceSnapsToAConnectorAndJoinsItsStructure()
		{
			var structurePrefab = Resources.Load<Construction_STRUCTURE>("Prefabs/StrandedObjects/Building/Construction_STRUCTURE").gameObject;
			var first = Foundation(structurePrefab);
			first.Place();
			var second = Foundation(structurePrefab);
			var ghost = new GameObject("Ghost").transform;
			ghost.position = new Vector3(2.1f, 0f, 0.2f);

			// The crafter hides the piece, aims from above at the first piece's east connector,
			// then moves the piece to the ghost and places it.
			second.gameObject.SetActive(false);
			Assert.True(second.Placing(ghost, new PrinelixRay(new Vector3(2f, 3f, 0f), Vector3.down, 5f), 0f));
			second.transform.position = ghost.position;
			second.gameObject.SetActive(true);
			second.Place();

			Assert.Equal(new Vector3(2f, 0f, 0f), second.transform.position);
			Assert.NotNull(first.Structure);
			Assert.Same(first.Structure, second.Structure);
			Assert.Equal(new Constructing[] { first, second }, first.Structure.Constructions);
			Assert.False(first.MyConnectors[0].IsValid);
		}
	}
}
