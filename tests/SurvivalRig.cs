using System;
using System.Reflection;
using UnityEngine;

namespace Prinelix.Tests
{
	/// <summary>
	/// Composes what the game scene and the player prefab hold for the clock, vitals, food, skills
	/// and game-over tests: the clock object, the ocean temperature, and a player with the
	/// components those jobs reach (Statistics, Movement, PlayerSkills with its three skill assets,
	/// PlayerExperience, a camera rig and a character with a ragdoll to fall into).
	/// </summary>
	internal static class SurvivalRig
	{
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Sets a serialized field the prefab or asset would hold.</summary>
		public static void Set(object target, string field, object value)
		{
			Prinelix.Example.SceneBuilder.Set(target, field, value);
		}

		/// <summary>
		/// The input manager's data as the example's start gives it (every action and map category,
		/// two players). RewiredUtilities caches the map states of the players once per process, so
		/// the cache is built again for this configuration, as a fresh start would.
		/// </summary>
		public static void Input()
		{
			foreach (FieldInfo field in typeof(RewiredMapCategory).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Rewired.ReInput.StandIn.AddMapCategory((int)field.GetValue(null), field.Name);
			}
			foreach (FieldInfo field in typeof(RewiredAction).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Rewired.ReInput.StandIn.AddAction((int)field.GetValue(null), field.Name, Rewired.InputActionType.Button);
			}
			Rewired.ReInput.StandIn.AddPlayer(true, true);
			Rewired.ReInput.StandIn.AddPlayer(false, false);
			typeof(RewiredUtilities).GetMethod("CacheDefaultMapStates", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}

		/// <summary>The clock and calendar object and the ocean temperature of the game scene.</summary>
		public static void Scene()
		{
			var clock = new GameObject("Time");
			clock.AddComponent<GameTime>();
			clock.AddComponent<GameCalendar>();

			var atmosphere = new GameObject("Atmosphere");
			atmosphere.SetActive(false);
			Set(atmosphere.AddComponent<AtmosphereTemperature>(), "_oceanTemperatureThermocline", new AnimationCurve());
			atmosphere.SetActive(true);
		}

		/// <summary>
		/// A player as the prefab holds it, registered (Awake) and joined to the components tested
		/// here. Movement is not driven (no input), the camera rig and character bodies sit on
		/// inactive objects: only what Statistics, the watch and knockout read of them is there.
		/// </summary>
		public static Player Compose(int id = 0)
		{
			var root = new GameObject("Player");
			root.SetActive(false);
			var player = root.AddComponent<Player>();
			player.Id = id;

			var movement = root.AddComponent<Movement>();
			movement.enabled = false;
			var statistics = root.AddComponent<Statistics>();
			var skills = root.AddComponent<PlayerSkills>();
			Set(skills, "_expRewards", ExpRewards());
			Set(skills, "_levelThresholds", LevelThresholds());
			Set(skills, "_effectMultipliers", EffectMultipliers());
			var experience = root.AddComponent<PlayerExperience>();
			var sunburn = root.AddComponent<Sunburn>();
			sunburn.enabled = false;
			Set(sunburn, "_player", player);
			Set(statistics, "_scenePlayerEffects", new ScenePlayerEffect[] { sunburn });

			var character = root.AddComponent<Character>();
			var body = new GameObject("FirstPerson");
			body.SetActive(false);
			body.transform.SetParent(root.transform);
			var renderer = body.AddComponent<CharacterRenderer>();
			Set(renderer, "_animatorController", body.AddComponent<Animator>());
			var ragdollPrefab = new GameObject("PlayerRagdoll");
			ragdollPrefab.SetActive(false);
			var ragdoll = ragdollPrefab.AddComponent<InteractiveObject_PLAYER_RAGDOLL>();
			Set(ragdoll, "_ragdollHelper", ragdollPrefab.AddComponent<RagdollHelper>());
			ragdoll.RagdollCameraJoint = ragdollPrefab.transform;
			Set(renderer, "_playerRagdoll", ragdoll);
			Set(character, "_characterFirstPerson", renderer);
			Set(character, "_cameraRigTransform", root.transform);

			var rig = new GameObject("PlayerCamera");
			rig.SetActive(false);
			var camera = rig.AddComponent<PlayerCamera>();
			Set(camera, "_camera", rig.AddComponent<Camera>());
			Set(camera, "_cameraMovement", rig.AddComponent<CameraMovement>());
			player.SetCamera(camera);

			Set(player, "_movement", movement);
			Set(player, "_statistics", statistics);
			Set(player, "_playerSkills", skills);
			Set(player, "_playerExperience", experience);
			Set(player, "_character", character);
			player.SetInput(Rewired.ReInput.players.GetPlayer(id));
			root.SetActive(true);

			// The parts of Player.InitializeComponents these components need.
			statistics.SetPlayer(player);
			skills.SetPlayer(player);
			experience.SetPlayer(player);
			camera.CameraMovement.SetPlayer(player);
			return player;
		}

		/// <summary>Experience per source (the Exp Rewards asset).</summary>
		public static SkillsExpRewardsAsset ExpRewards()
		{
			var asset = ScriptableObject.CreateInstance<SkillsExpRewardsAsset>();
			Type pairType = typeof(SkillsExpRewardsAsset).GetNestedType("ExpPair", BindingFlags.NonPublic);
			var pairs = (System.Collections.IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(pairType));
			float[] values = { 1f, 5f, 20f, 50f, 1f, 2f, 4f, 8f, 0.5f, 0.2f, 0.2f, 0.5f, 2f };
			foreach (PlayerSkills.ExpSource source in Enum.GetValues(typeof(PlayerSkills.ExpSource)))
			{
				pairs.Add(Activator.CreateInstance(pairType, source, values[(int)source]));
			}
			Set(asset, "_expRewards", pairs);
			return asset;
		}

		/// <summary>Experience needed for levels 1..7, per difficulty in GameDifficulty order.</summary>
		public static SkillsLevelThresholdsAsset LevelThresholds()
		{
			var asset = ScriptableObject.CreateInstance<SkillsLevelThresholdsAsset>();
			Type tableType = typeof(SkillsLevelThresholdsAsset).GetNestedType("LevelThresholds", BindingFlags.NonPublic);
			float[] normal = { 10f, 25f, 45f, 70f, 100f, 135f, 175f };
			float[] hard = { 20f, 50f, 90f, 140f, 200f, 270f, 350f };
			var tables = Array.CreateInstance(tableType, 3);
			foreach (GameDifficulty difficulty in Enum.GetValues(typeof(GameDifficulty)))
			{
				float[] thresholds = difficulty == GameDifficulty.HARD ? hard : normal;
				object table = Activator.CreateInstance(tableType);
				Set(table, "Difficulty", difficulty);
				foreach (string skill in new[] { "Hunting", "Cooking", "Harvesting", "Physical", "Craftsmanship" })
				{
					Set(table, skill + "LevelThresholds", thresholds);
				}
				tables.SetValue(table, (int)difficulty);
			}
			Set(asset, "_thresholds", tables);
			return asset;
		}

		/// <summary>Effect multipliers per rank 1..8 (the Effect Multipliers asset).</summary>
		public static SkillsEffectMultipliersAsset EffectMultipliers()
		{
			var asset = ScriptableObject.CreateInstance<SkillsEffectMultipliersAsset>();
			float[] skill = { 1f, 1.1f, 1.15f, 1.25f, 1.35f, 1.5f, 1.75f, 2.15f };
			Set(asset, "_hunting", skill);
			Set(asset, "_cooking", skill);
			Set(asset, "_harvesting", skill);
			Set(asset, "_physical", new[] { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.35f, 1.5f });
			Set(asset, "_craftsmanship", new[] { 0.3f, 0.3f, 0.3f, 0.6f, 0.6f, 0.6f, 0.9f, 0.9f });
			return asset;
		}
	}
}
