/*
 * Drives the HandsRig's raycaster and interacter. One test holds interact on a door the raycaster
 * hits and checks that it opens. The other checks that a collider under a Rigidbody resolves to
 * the body's InteractiveObject, or to the part's own object when the body has none.
 */
using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class InteractionTests : EngineTest
	{
		[Fact]
		public void HoldingInteractOnTheLookedAtDoorOpensIt()
		{
			HandsRig rig = HandsRig.Create();
			var door = HandsRig.Item<InteractiveObject_DOOR>(InteractiveType.None);
			// An empty door list, so opening needs no door parts.
			HandsRig.Set(door, "_doors", new Door[0]);
			door.gameObject.AddComponent<BoxCollider>();
			door.transform.position = new Vector3(0f, 0f, 2f);

			Engine.Frame();
			Assert.Same(door, rig.GameInput.Raycaster.CurrentObject);
			// What the HUD does when the raycaster enters an object.
			((IGameActionProvider)rig.GameInput.Interacter).GetGameActions();
			Rewired.ReInput.StandIn.SetButton(0, 9, true);
			// The button is held for 30 frames and never released.
			Engine.Run(30);

			Assert.True(door.IsOpened);
		}

		[Fact]
		public void APartLeftInRigidbodyModeSelectsItsBodysObjectOrElseItsOwn()
		{
			HandsRig rig = HandsRig.Create();
			var raft = HandsRig.Item<InteractiveObject>(InteractiveType.None);
			// The raft has the body but no collider; only the plank child at its origin gives the
			// raycast something to hit at z = 2.
			raft.gameObject.AddComponent<Rigidbody>();
			raft.transform.position = new Vector3(0f, 0f, 2f);
			var plank = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK);
			plank.transform.SetParent(raft.transform, false);
			plank.gameObject.AddComponent<BoxCollider>();

			Engine.Frame();
			Assert.Same(raft, rig.GameInput.Raycaster.CurrentObject);

			// A body with no object of its own leaves the part its own object.
			raft.gameObject.SetActive(false);
			var wreck = new GameObject("Wreck");
			// A bare object with a Rigidbody and no InteractiveObject.
			wreck.AddComponent<Rigidbody>();
			wreck.transform.position = new Vector3(0f, 0f, 2f);
			var board = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK);
			board.transform.SetParent(wreck.transform, false);
			board.gameObject.AddComponent<BoxCollider>();

			Engine.Frame();
			Assert.Same(board, rig.GameInput.Raycaster.CurrentObject);
		}
	}
}
