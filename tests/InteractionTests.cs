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
			HandsRig.Set(door, "_doors", new Door[0]);
			door.gameObject.AddComponent<BoxCollider>();
			door.transform.position = new Vector3(0f, 0f, 2f);

			Engine.Frame();
			Assert.Same(door, rig.GameInput.Raycaster.CurrentObject);
			// What the HUD does when the raycaster enters an object.
			((IGameActionProvider)rig.GameInput.Interacter).GetGameActions();
			Rewired.ReInput.StandIn.SetButton(0, 9, true);
			Engine.Run(30);

			Assert.True(door.IsOpened);
		}
	}
}
