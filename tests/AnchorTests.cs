/*
 * Checks that an anchor on a floating raft drops only where the generated world has water deep
 * enough beneath it, and that dropping and lifting it switch the raft body's horizontal position
 * locks on and off. The helper builds the raft inactive, links its rigidbody, buoyancy, anchor
 * models and rope through WorldScene.Set, then activates it, so every component wakes already
 * wired. The test first generates the world from a fixed seed, so the depth at each tested
 * position is the same every run.
 */
using Prinelix.Crafting;
using Prinelix.Ocean;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class AnchorTests : EngineTest
	{
		/// <summary>
		/// Player registry and game state are shared statics this test changes, so they are reset
		/// here for the tests that follow.
		/// </summary>
		public override void Dispose()
		{
			PlayerRegistry.Reset();
			Game.State = GameState.None;
			base.Dispose();
		}

		/// <summary> A floating raft (rigidbody, buoyancy) with an anchor on one of its pieces. </summary>
		private static Constructing_ANCHOR AnchoredRaft(out Rigidbody body)
		{
			// Created active before the raft, so it already exists when the raft's buoyancy
			// component wakes at the end of the helper.
			new GameObject("Buoyancy").AddComponent<BuoyancyManager>();
			var raftObject = new GameObject("Raft");
			// Stays inactive until every reference below is set, so no component starts up with
			// half-wired fields.
			raftObject.SetActive(false);
			body = raftObject.AddComponent<Rigidbody>();
			var raft = raftObject.AddComponent<Construction_STRUCTURE_RAFT>();
			WorldScene.Set(raft, "_rigidbody", body);
			var buoyancy = raftObject.AddComponent<StructureBuoyancy>();
			WorldScene.Set(buoyancy, "_rigidbody", body);
			WorldScene.Set(buoyancy, "_bouyancyCollider", raftObject.AddComponent<BoxCollider>());
			WorldScene.Set(raft, "_structureBuoyancy", buoyancy);

			var piece = new GameObject("Floor").transform;
			piece.SetParent(raftObject.transform, false);
			var anchorObject = new GameObject("Anchor");
			anchorObject.transform.SetParent(piece, false);
			var anchor = anchorObject.AddComponent<Constructing_ANCHOR>();
			var packed = new GameObject("Packed").transform;
			packed.SetParent(anchorObject.transform, false);
			var deployed = new GameObject("Deployed");
			deployed.transform.SetParent(anchorObject.transform, false);
			deployed.SetActive(false);
			var deployedAnchor = new GameObject("DeployedAnchor").transform;
			deployedAnchor.SetParent(deployed.transform, false);
			var ropeObject = new GameObject("Rope");
			ropeObject.SetActive(false);
			var rope = ropeObject.AddComponent<VerletLine>();
			WorldScene.Set(rope, "_start", anchorObject.transform);
			WorldScene.Set(rope, "_end", deployedAnchor);
			rope.transform.SetParent(anchorObject.transform, false);
			WorldScene.Set(anchor, "_packedAnchorTransform", packed);
			WorldScene.Set(anchor, "_deployedAnchorGameObject", deployed);
			WorldScene.Set(anchor, "_deployedAnchorTransform", deployedAnchor);
			WorldScene.Set(anchor, "_deployedAnchorRope", rope);
			anchor.Structure = raft;
			raftObject.SetActive(true);
			return anchor;
		}

		[Fact]
		public void AnchorDropsOnlyOverTheSeabedAndHoldsTheRaft()
		{
			// New-game state with seed 4242 gives the same island every run; RunUntil pumps frames
			// until the WorldGenerated callback has fired.
			Game.State = GameState.NewGame_Create;
			WorldScene.CreateWorldFiles("4242");
			var player = new GameObject("Player").transform;
			var world = WorldScene.Compose(player);
			bool generated = false;
			world.WorldGenerated += () => generated = true;
			world.CreateWorld();
			WorldScene.RunUntil(() => generated);
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();

			Constructing_ANCHOR anchor = AnchoredRaft(out Rigidbody body);
			var user = player.GetComponent<ZonePlayer>();

			// On the island's shore there is no depth to drop into.
			Assert.False(anchor.Interact(user));
			Assert.Equal(RigidbodyConstraints.None, body.constraints);

			// 45 m of water south of the island: the anchor drops and pins the raft.
			body.transform.position = new Vector3(0f, 0f, -400f);
			Assert.True(anchor.Interact(user));
			Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ, body.constraints);
			// Three frames pass with the anchor down, then a second interaction lifts it and the
			// body moves freely again.
			Engine.Run(3);
			Assert.True(anchor.Interact(user));
			Assert.Equal(RigidbodyConstraints.None, body.constraints);
		}
	}
}
