using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class MovementTests : EngineTest
	{
		[Fact]
		public void AFallOfEightUnitsHurtsAndBreaksBones()
		{
			SurvivalRig.Input();
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			var ground = new GameObject("Ground").AddComponent<BoxCollider>();
			ground.size = new Vector3(100f, 1f, 100f);
			ground.transform.position = new Vector3(0f, -0.5f, 0f);
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			// The player prefab's body: the controller the movement drives, its game input, the
			// camera's mouse look and the third-person body (the character itself is not driven).
			GameObject root = player.gameObject;
			Object.Destroy(player.Movement);
			root.AddComponent<CharacterController>();
			var movement = root.AddComponent<Movement>();
			SurvivalRig.Set(player, "_movement", movement);
			SurvivalRig.Set(player, "_gameInput", root.AddComponent<GameInputController>());
			movement.SetPlayer(player);
			SurvivalRig.Set(player.PlayerCamera, "_mouseLook", player.PlayerCamera.gameObject.AddComponent<MouseLook>());
			var thirdPerson = new GameObject("ThirdPerson");
			thirdPerson.SetActive(false);
			var renderer = thirdPerson.AddComponent<CharacterRenderer>();
			SurvivalRig.Set(renderer, "_animatorController", thirdPerson.AddComponent<Animator>());
			SurvivalRig.Set(player.Character, "_characterThirdPerson", renderer);
			SurvivalRig.Set(player.Character, "_player", player);
			player.Character.enabled = false;

			// The player stands on a platform 8 units up, which then gives way.
			var platform = new GameObject("Platform").AddComponent<BoxCollider>();
			platform.size = new Vector3(4f, 1f, 4f);
			platform.transform.position = new Vector3(0f, 7.5f, 0f);
			player.transform.position = new Vector3(0f, 9f, 0f);
			Engine.Run(30);
			Object.Destroy(platform.gameObject);
			Engine.Run(180);
			// 8 units: 25 damage per unit (beyond 4 it counts) and, beyond 6, broken bones.
			Assert.Equal(700f - 200f, player.Statistics.HealthPercent * Statistics.HEALTH_POINTS_MAXIMUM, 0);
			Assert.Contains(StatusEffect.BROKEN_BONES, player.Statistics.PlayerEffects);
		}
	}
}
