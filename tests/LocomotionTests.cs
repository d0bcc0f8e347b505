using Prinelix.Crafting;
using Rewired;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class LocomotionTests : EngineTest
	{
		[Fact]
		public void ForwardInputWalksTheBodyAtWalkingSpeed()
		{
			Player player = Body(new Vector3(0f, 1f, 0f), -10f);
			Engine.Run(30);
			Vector3 start = player.transform.position;

			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			Engine.Run(60);
			Assert.Equal(3f, player.transform.position.z - start.z, 1);
			Assert.Equal(start.y, player.transform.position.y, 2);
		}

		[Fact]
		public void LookingAroundTurnsTheWayTheBodyWalks()
		{
			Player player = Body(new Vector3(0f, 1f, 0f), -10f);
			Engine.Run(30);
			// Ten frames of look input at the default sensitivity (1 + 5 * 0.5) turn the view 35 degrees.
			ReInput.StandIn.SetAxis(0, RewiredAction.Look_Horizontal, 1f);
			Engine.Run(10);
			ReInput.StandIn.SetAxis(0, RewiredAction.Look_Horizontal, 0f);
			Engine.Run(60);
			Assert.Equal(35f, player.PlayerCamera.transform.eulerAngles.y, 1);

			Vector3 start = player.transform.position;
			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			Engine.Run(60);
			Vector3 walked = player.transform.position - start;
			Assert.Equal(35f, Mathf.Atan2(walked.x, walked.z) * Mathf.Rad2Deg, 0);
			Assert.InRange(new Vector2(walked.x, walked.z).magnitude, 2.9f, 3.1f);
		}

		[Fact]
		public void SprintingRunsUntilStaminaIsSpentThenWalks()
		{
			Player player = Body(new Vector3(0f, 1f, 0f), -10f);
			Engine.Run(30);
			float stamina = 1f;
			player.Statistics.StaminaUpdated += value => stamina = value;

			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			ReInput.StandIn.SetButton(0, RewiredAction.Sprint, true);
			float z = player.transform.position.z;
			Engine.Run(60);
			Assert.True(player.Movement.sprinting);
			Assert.Equal(5.5f, player.transform.position.z - z, 1);
			// Stamina drains 5 a second: out of breath after 20 s, then back to walking speed.
			Assert.Equal(0.95f, stamina, 2);
			Engine.Run(19 * 60 + 10);
			Assert.True(player.Statistics.OutOfBreath);
			Assert.False(player.Movement.sprinting);
			z = player.transform.position.z;
			Engine.Run(60);
			Assert.Equal(3f, player.transform.position.z - z, 1);
		}

		[Fact]
		public void BelowTheOceanLevelTheBodySwimsAndOxygenDrains()
		{
			// Five units under the surface, away from where the camera rig starts (at the surface):
			// only the camera following the body takes it under water.
			Player player = Body(new Vector3(20f, -5f, 0f), 0f);
			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			Engine.Run(180);
			Assert.True(player.Movement.IsUnderwater);
			float oxygen = player.Statistics.Oxygen;
			float z = player.transform.position.z;

			// It swims ahead at diving speed, neither sinking nor rising, and uses 2 oxygen a second.
			Engine.Run(300);
			Assert.Equal(-5f, player.transform.position.y, 1);
			Assert.Equal(2.5f * 5f, player.transform.position.z - z, 0);
			Assert.Equal(oxygen - 2f * 5f, player.Statistics.Oxygen, 1);
		}

		[Fact]
		public void HoldingJumpAtALadderClimbsItAndOverItsTop()
		{
			Player player = Body(new Vector3(0f, 1f, 0f), -10f);
			// A ladder one unit ahead, facing away from the player, landing 3 units up.
			var ladder = new GameObject("Ladder");
			ladder.transform.position = new Vector3(0f, 0f, 1f);
			var volume = ladder.AddComponent<BoxCollider>();
			volume.isTrigger = true;
			volume.size = new Vector3(1f, 3f, 1f);
			var rungs = ladder.AddComponent<Ladders>();
			rungs.LandPos = new GameObject("LandPos").transform;
			rungs.LandPos.position = new Vector3(0f, 3f, 1.5f);
			var landing = new GameObject("Landing").AddComponent<BoxCollider>();
			landing.size = new Vector3(2f, 1f, 2f);
			landing.transform.position = new Vector3(0f, 2.5f, 2.5f);
			Engine.Run(30);
			// The physics engine's part: the player's capsule enters the ladder's trigger.
			ladder.SendMessage("OnTriggerEnter", player.Movement.CharacterController);
			Assert.Same(rungs, player.Movement.activeLadder);

			ReInput.StandIn.SetButton(0, RewiredAction.Jump, true);
			Engine.Run(30);
			Assert.True(player.Movement.ClimbingLadder);
			Assert.Equal(0.7f, player.transform.position.z, 2);
			ReInput.StandIn.SetButton(0, RewiredAction.Jump, false);
			float y = player.transform.position.y;
			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			Engine.Run(60);
			Assert.Equal(y + 0.8f, player.transform.position.y, 1);

			// Near the top the climb hands over to climbing onto the landing, where the body stands.
			Engine.Run(60);
			Assert.True(player.Movement.ClimbingLedge);
			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 0f);
			Engine.Run(120);
			Assert.False(player.Movement.ClimbingLadder);
			Assert.Null(player.Movement.activeLadder);
			Assert.Equal(3.9f, player.transform.position.y, 1);
			Assert.Equal(1.5f, player.transform.position.z, 1);
		}

		[Fact]
		public void HoldingJumpFacingALedgeClimbsOntoIt()
		{
			Player player = Body(new Vector3(0f, 1f, 0f), -10f);
			// A two-unit wall ahead, its ledge facing the player, landing on the wall's top.
			var wall = new GameObject("Wall").AddComponent<BoxCollider>();
			wall.size = new Vector3(2f, 2f, 2f);
			wall.transform.position = new Vector3(0f, 1f, 2f);
			var edge = new GameObject("Ledge");
			edge.transform.position = new Vector3(0f, 1.5f, 0.9f);
			edge.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			edge.AddComponent<BoxCollider>().isTrigger = true;
			var ledge = edge.AddComponent<Player_Ledge>();
			ledge.LandPos = new GameObject("LandPos").transform;
			ledge.LandPos.position = new Vector3(0f, 2f, 1.5f);
			int climbed = 0;
			player.Movement.ClimbedLedge += () => climbed++;
			Engine.Run(30);
			// The physics engine's part: the player's capsule enters the ledge's trigger.
			edge.SendMessage("OnTriggerEnter", player.Movement.CharacterController);

			ReInput.StandIn.SetButton(0, RewiredAction.Jump, true);
			Engine.Run(30);
			Assert.True(player.Movement.ClimbingLedge);
			Assert.Equal(1, climbed);
			ReInput.StandIn.SetButton(0, RewiredAction.Jump, false);
			Engine.Run(150);
			Assert.False(player.Movement.ClimbingLedge);
			Assert.Equal(2.9f, player.transform.position.y, 1);
			Assert.Equal(1.5f, player.transform.position.z, 1);
		}

		/// <summary>
		/// A player body as the player prefab holds it (see MovementTests), on ground whose top is
		/// y 0, by an ocean at the given level; the camera rig follows the body.
		/// </summary>
		private static Player Body(Vector3 position, float oceanLevel)
		{
			SurvivalRig.Input();
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			var ground = new GameObject("Ground").AddComponent<BoxCollider>();
			ground.size = new Vector3(1000f, 1f, 1000f);
			ground.transform.position = new Vector3(0f, -0.5f, 0f);
			new GameObject("Ocean").AddComponent<Ceto.Ocean>().level = oceanLevel;

			GameObject root = player.gameObject;
			root.tag = "Player";
			Object.Destroy(player.Movement);
			root.AddComponent<CharacterController>();
			var movement = root.AddComponent<Movement>();
			SurvivalRig.Set(player, "_movement", movement);
			SurvivalRig.Set(player, "_gameInput", root.AddComponent<GameInputController>());
			movement.SetPlayer(player);
			var thirdPerson = new GameObject("ThirdPerson");
			thirdPerson.SetActive(false);
			var renderer = thirdPerson.AddComponent<CharacterRenderer>();
			SurvivalRig.Set(renderer, "_animatorController", thirdPerson.AddComponent<Animator>());
			SurvivalRig.Set(player.Character, "_characterThirdPerson", renderer);
			SurvivalRig.Set(player.Character, "_player", player);
			// The ladder helper that Character.SetPlayer makes beside the body.
			SurvivalRig.Set(player.Character, "_ladderHelperPosition", new GameObject("LadderHelperPosition").transform);
			player.Character.enabled = false;

			// The camera rig: its movement carries it to the body and its mouse look turns it (through
			// the spyglass's zoom); the view modes stay as they are.
			GameObject rig = player.PlayerCamera.gameObject;
			var look = rig.AddComponent<MouseLook>();
			SurvivalRig.Set(player.PlayerCamera, "_mouseLook", look);
			SurvivalRig.Set(player, "_spyGlass", root.AddComponent<Renmelia.SpyGlass>());
			look.SetPlayer(player);
			var rotation = new GameObject("Rotation");
			rotation.transform.SetParent(rig.transform);
			SurvivalRig.Set(player.PlayerCamera.CameraMovement, "_cameraRotation", rotation.transform);
			player.PlayerCamera.enabled = false;
			rig.SetActive(true);

			player.transform.position = position;
			return player;
		}
	}
}
