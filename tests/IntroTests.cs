using System.Collections.Generic;
using Prinelix.Intro;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Prinelix.Tests.SurvivalRig;

namespace Prinelix.Tests
{
	public class IntroTests : EngineTest
	{
		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>
		/// The main menu (the example's scene 1), what the game scene holds beside it (as
		/// PlayerPrefabs.GameScene composes it) and the intro's jet: the container the asset
		/// bundle's prefab would fill, with the asset loader and PrivateJet and the objects it turns.
		/// </summary>
		private static PrivateJet IntroScene()
		{
			Example.Scenes.Start();
			SceneManager.LoadScene(1);
			Engine.Run(2);
			// RewiredUtilities caches the players' map states once per process (as SurvivalRig.Input).
			typeof(RewiredUtilities).GetMethod("CacheDefaultMapStates", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
			new GameObject("AssetBundles").AddComponent<AssetBundleManager>();
			Scene();
			new GameObject("Ocean").AddComponent<Ceto.Ocean>();
			new GameObject("Cameras").AddComponent<Cameras>();
			var tutorial = new GameObject("Tutorial");
			tutorial.SetActive(false);
			Set(tutorial.AddComponent<Tutorial>(), "_objectives", new List<ObjectiveBase> { new Objective(1) });
			tutorial.SetActive(true);
			PlayerPrefabs.Compose();
			StrandedWorld world = WorldScene.Compose();
			world.ZoneEvents = world.gameObject.AddComponent<Prinelix.Terrain.ZoneEvents>();

			var container = new GameObject("IntroScene");
			container.SetActive(false);
			Set(Child(container, "AssetLoader").AddComponent<PrivateJet_Assetloader>(), "_props", Child(container, "Props"));
			new GameObject("IntroTutorial").AddComponent<PrivateJetTutorial>();
			var jetObject = Child(container, "PrivateJet");
			jetObject.AddComponent<AudioSource>();
			var jet = jetObject.AddComponent<PrivateJet>();
			foreach (string part in new[] { "_jetCrashed", "_jetNonCrashed", "_jetComplete", "_jetDamaged", "_explosion", "_monitor", "_backLights", "_crashedMonitor", "explosion", "_femaleDummy", "_maleDummy" })
				Set(jet, part, Child(container, part));
			foreach (string part in new[] { "_sittingCameraTarget", "_playerControllerPos", "_explosionPos", "_playerCrashPosition", "_underwaterProps", "_finalExplosionPos" })
				Set(jet, part, Child(container, part).transform);
			Set(jet, "_backLight", Child(container, "BackLight").AddComponent<Light>());
			Set(jet, "_randomTurbulence", Child(container, "Turbulence").AddComponent<AudioSource>());
			var engine = Child(container, "JetEngine");
			engine.AddComponent<AudioLowPassFilter>();
			Set(jet, "_jetEngine", engine.AddComponent<AudioSource>());
			Set(jet, "explosionPositions", new[] { Child(container, "ExplosionPosition") });
			container.SetActive(true);
			return jet;
		}

		[Fact]
		public void NewGameIntroPutsThePlayerInTheJetAndSkipsToANewGame()
		{
			WorldScene.CreateWorldFiles("4242");
			PrivateJet jet = IntroScene();
			GameObject container = jet.transform.parent.gameObject;
			// As the main menu's single-player New Game starts it: the menu hidden (the example's menu
			// lacks the new-game, options and cartographer views its Hide closes) and time running.
			typeof(ViewAdapterBase).GetProperty("Visible").SetValue(Object.FindObjectOfType<UMainMenuViewAdapter>(), false);
			Time.timeScale = 1;
			Game.State = GameState.NewGame_Showcase;
			LevelLoader.LoadLevel(2, LoadSceneMode.Additive, null, null);
			Engine.Run(300);

			// The player sits hidden in the jet while the wake-up runs.
			Player player = (Player)PlayerRegistry.LocalPlayer;
			Assert.Same(container.transform, player.transform.parent);
			Assert.False(player.gameObject.activeSelf);
			Assert.True(player.PlayerCamera.MouseLook.ClampIntro);

			// The jet falls, crashes and lands in the water, where the player is free to swim.
			WorldScene.RunUntil(() => PrivateJetTutorial.Instance.FindLifeRaft, 3600);
			Assert.True(player.gameObject.activeSelf);
			Assert.Equal(new Vector3(0f, -9.81f, 0f), Physics.gravity);
			Engine.Run(300);
			Assert.False(player.Movement.IsBusy);
			Assert.False(player.PlayerCamera.MouseLook.ClampIntro);

			// Escape, held for a short press, skips to a new game, which the main menu loads.
			Rewired.ReInput.StandIn.SetButton(0, RewiredAction.UI_Escape, true);
			Engine.Run(30);
			Rewired.ReInput.StandIn.SetButton(0, RewiredAction.UI_Escape, false);
			Assert.True(container == null);
			Assert.Equal(GameState.NewGame_Create, Game.State);
			WorldScene.RunUntil(() => PlayerRegistry.AllPlayers.Count == 1 && !LevelLoader.IsLoadingScene(), 3000);
			Assert.NotSame(player, PlayerRegistry.LocalPlayer);
		}

		[Fact]
		public void CockpitRaisesTheFirstStepOnTheFirstInteraction()
		{
			var cockpit = new GameObject("Cockpit").AddComponent<Interactive_AIRCRAFT_COCKPIT>();
			var raised = new List<InteractionSequence>();
			cockpit.Interacted = new InteractionSequenceEvent();
			cockpit.Interacted.AddListener(raised.Add);
			cockpit.Interact(null);
			Assert.Equal(new[] { InteractionSequence.CheckSystems }, raised);
		}
	}
}
