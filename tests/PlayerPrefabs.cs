using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.UI;
using UnityEngine;
using static Prinelix.Tests.SurvivalRig;

namespace Prinelix.Tests
{
	/// <summary>
	/// What the player prefabs hold for PlayerRegistry.CreatePlayers, composed on the prefabs the
	/// engine caches per path (Prefabs/Player/Player, PlayerCamera, PlayerUI): the player with the
	/// components InitializeComponents hands itself to (a character with its two body prefabs, input
	/// handlers, inventory, skills...), its camera rig (the camera on a child, which the loader's
	/// animation camera copies) and its UI (canvas, UI camera, the interface a second player copies);
	/// and the scenes around them. The hotkey bar view is not composed (its controller logs so).
	/// </summary>
	internal static class PlayerPrefabs
	{
		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		public static void Compose()
		{
			var root = Resources.Load<Player>("Prefabs/Player/Player").gameObject;
			root.AddComponent<CharacterController>();
			var player = root.GetComponent<Player>();
			Set(player, "_movement", root.AddComponent<Movement>());
			Set(player, "_statistics", root.AddComponent<Statistics>());
			var inventory = root.AddComponent<Inventory>();
			var storage = new SlotStorage();
			Set(storage, "_slotCount", 10);
			Set(storage, "_storageContainer", Child(root, "Backpack").transform);
			Set(inventory, "_slotStorage", storage);
			Set(player, "_inventory", inventory);
			Set(player, "_holder", root.AddComponent<Holder>());
			var crafter = root.AddComponent<Crafter>();
			Set(crafter, "_ghost", Child(root, "Ghost").AddComponent<Ghost>());
			Set(player, "_crafter", crafter);
			var handlers = Child(root, "Input");
			Set(handlers.AddComponent<Raycaster>(), "_raycastingMask", (LayerMask)(-1));
			handlers.AddComponent<Interacter>();
			handlers.AddComponent<FireLighter>();
			Set(player, "_gameInput", root.AddComponent<GameInputController>());
			Set(player, "_watch", root.AddComponent<WatchController>());
			var audio = root.AddComponent<Audio>();
			Set(audio, "_footstep", root.AddComponent<Footstep>());
			Set(player, "_audio", audio);
			Set(player, "_developerMode", root.AddComponent<DeveloperMode>());
			var skills = root.AddComponent<PlayerSkills>();
			Set(skills, "_expRewards", ExpRewards());
			Set(skills, "_levelThresholds", LevelThresholds());
			Set(skills, "_effectMultipliers", EffectMultipliers());
			Set(player, "_playerSkills", skills);
			Set(player, "_playerExperience", root.AddComponent<PlayerExperience>());
			Set(player, "_hotkeys", root.AddComponent<HotkeyController>());
			Set(player, "_spyGlass", root.AddComponent<Renmelia.SpyGlass>());
			Set(player, "_achievements", root.AddComponent<Achievements>());

			// The character makes its two bodies from the male and female character prefabs.
			var characterObject = Child(root, "Character");
			var character = characterObject.AddComponent<Character>();
			var bodies = new CharacterRenderer[2];
			for (int i = 0; i < 2; i++)
			{
				bodies[i] = Resources.Load<CharacterRenderer>("Prefabs/Player/Character" + i);
				Set(bodies[i], "_animatorController", bodies[i].gameObject.AddComponent<Animator>());
				Set(bodies[i], "_animationEventPlayer", bodies[i].gameObject.AddComponent<AnimationEventPlayer>());
				Set(bodies[i], "_armEffects", new ArmEffectBase[0]);
				Set(bodies[i], "_renderers", new List<Renderer>());
				Set(bodies[i], "_headRenderers", new Renderer[0]);
				Set(bodies[i], "Left_Arm", bodies[i].gameObject.AddComponent<RootMotion.FinalIK.LimbIK>());
				var aim = bodies[i].gameObject.AddComponent<RootMotion.FinalIK.AimIK>();
				aim.solver.transform = bodies[i].transform;
				aim.solver.bones = new[] { new RootMotion.FinalIK.IKSolver.Bone(), new RootMotion.FinalIK.IKSolver.Bone() };
				Set(bodies[i], "_aimIK", aim);
				Set(bodies[i], "_aimTargetTransform", Child(bodies[i].gameObject, "AimTarget").transform);
				foreach (string part in new[] { "CameraPosition", "CameraRigPosition", "WatchPosition", "HoldingPosition", "ProxyBodyPosition", "watchTargetParent" })
					Set(bodies[i], part, Child(bodies[i].gameObject, part).transform);
			}
			Set(character, "_playerCharacters", bodies);
			foreach (string part in new[] { "_cameraRigTransform", "_watchPosition", "_holdingPosition", "_itemProxiesHand", "_itemProxiesBody", "_playerCharacterPosition", "_aimTarget" })
				Set(character, part, Child(root, part).transform);
			character.CurrentCharacterPosition = character.PlayerCharacterPosition;
			Set(player, "_character", character);

			var cameraRig = Resources.Load<PlayerCamera>("Prefabs/Player/PlayerCamera");
			var camera = Child(cameraRig.gameObject, "Camera").AddComponent<Camera>();
			Set(cameraRig, "_camera", camera);
			var movement = cameraRig.gameObject.AddComponent<CameraMovement>();
			Set(movement, "_cameraRotation", cameraRig.transform);
			Set(cameraRig, "_cameraMovement", movement);
			var look = cameraRig.gameObject.AddComponent<MouseLook>();
			Set(look, "_camera", camera);
			Set(cameraRig, "_mouseLook", look);

			var ui = Resources.Load<PlayerUI>("Prefabs/Player/PlayerUI");
			Set(ui, "_uiCamera", Child(ui.gameObject, "UICamera").AddComponent<Camera>());
			var canvas = Child(ui.gameObject, "Canvas");
			canvas.AddComponent<UnityEngine.UI.CanvasScaler>();
			canvas.AddComponent<UnityEngine.UI.GraphicRaycaster>();
			Set(ui, "_canvas", canvas.AddComponent<Canvas>());
			Set(ui, "_uiFallthrough", canvas.AddComponent<UIFallthrough>());
			Set(ui, "_controllerViews", new List<UiThing>());
			var userInterface = Resources.Load<UserInterfaceProvider>("Prefabs/UI/UserInterface");
			Set(userInterface, "m_userInterface", userInterface.gameObject.AddComponent<UnityEngine.UI.UserInterface>());
			userInterface.gameObject.AddComponent<UnityEngine.EventSystems.EventSystem>();
			Set(ui, "m_pxUserInterfacePrefab", userInterface);
		}

		/// <summary>
		/// What stays loaded from the main menu (input, Steam, the user interface and the fader), what
		/// the game scene holds (clock, atmosphere, ocean, cameras, tutorial, the world with its zones)
		/// and the player prefabs.
		/// </summary>
		public static StrandedWorld GameScene()
		{
			Input();
			Example.Scenes.BuildCommon();
			new GameObject("Steam").AddComponent(typeof(SaveManager).Assembly.GetType("SteamManager"));
			Scene();
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			new GameObject("Cameras").AddComponent<Cameras>();
			var tutorial = new GameObject("Tutorial");
			tutorial.SetActive(false);
			Set(tutorial.AddComponent<Tutorial>(), "_objectives", new List<ObjectiveBase> { new Objective(1) });
			tutorial.SetActive(true);
			Compose();
			StrandedWorld world = WorldScene.Compose();
			world.ZoneEvents = world.gameObject.AddComponent<Prinelix.Terrain.ZoneEvents>();
			return world;
		}
	}
}
