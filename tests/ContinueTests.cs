using Prinelix.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prinelix.Tests
{
	public class ContinueTests : EngineTest
	{
		/// <summary>Loads the game scene as the main menu does, up to the loader's OnComplete.</summary>
		internal static void LoadLevel(GameState state)
		{
			bool loaded = false;
			Game.State = state;
			LevelLoader.LoadLevel(3, LoadSceneMode.Additive, null, () => loaded = true);
			WorldScene.RunUntil(() => loaded, 3000);
		}

		[Fact]
		public void ContinueBringsBackTheSavedGame()
		{
			WorldScene.CreateWorldFiles("4242");
			StrandedWorld world = PlayerPrefabs.GameScene();
			LoadLevel(GameState.NewGame_Create);
			Player player = (Player)PlayerRegistry.LocalPlayer;
			Singleton<GameTime>.Instance.MilitaryTime_NoEvents = 14.5f;
			Singleton<GameCalendar>.Instance.Month = 2;
			Singleton<GameCalendar>.Instance.Day = 4;
			player.transform.position = new Vector3(20f, 3f, -15f);
			player.Statistics.ApplyDamage(30f);
			float health = player.Statistics.HealthPercent;
			SaveablePrefab placed = Prefabs.CreatePrefabFromId(WorldScene.OBJECT_PREFAB_ID, world.SaveDynamicContainer);
			placed.transform.position = new Vector3(-40f, 2f, 60f);
			SaveManager.Save(GameMode.SinglePlayer);
			// The save's screenshot is a PNG of the screen's size.
			Assert.Equal(Screen.width, BigGustave.Png.Open(System.IO.Path.Combine(FilePath.SCREENSHOTS_FOLDER, "dynamic.bytes")).Width);

			// The game is left and started again: a fresh main menu, then Continue.
			Engine.Reset();
			Rewired.ReInput.StandIn.Reset();
			PlayerRegistry.Reset();
			world = PlayerPrefabs.GameScene();
			LoadLevel(GameState.LoadGame);

			player = (Player)PlayerRegistry.LocalPlayer;
			Assert.Single(PlayerRegistry.AllPlayers);
			// Movement runs again in the frames between the end of the load and OnComplete.
			Assert.True(Vector3.Distance(new Vector3(20f, 3f, -15f), player.transform.position) < 0.1f);
			Assert.Equal(health, player.Statistics.HealthPercent, 1e-3);
			Assert.Equal("14:30", GameTime.GetFormattedTime());
			Assert.Equal("05 MAR", Singleton<GameCalendar>.Instance.GetDate());
			Assert.Contains(world.Zones[12].SaveContainer.GetComponentsInChildren<SaveablePrefab>(), o => o.transform.position == new Vector3(-40f, 2f, 60f));

			// After the camera's flight to the player the game goes on.
			Engine.Run(900);
			Assert.False(Singleton<GameTime>.Instance.Paused);
		}

		[Fact]
		public void LoadingTheMenuWithNoGameStateGivesTheCamerasAndInputBack()
		{
			WorldScene.CreateWorldFiles("4242");
			PlayerPrefabs.GameScene();
			LoadLevel(GameState.NewGame_Create);
			PlayerCamera camera = ((Player)PlayerRegistry.LocalPlayer).PlayerCamera;

			// Back to the main menu: with no game state the loader only loads the scene.
			Game.State = GameState.None;
			LevelLoader.LoadLevel(1, LoadSceneMode.Additive, null, null);
			Engine.Run(60);

			Assert.False(LevelLoader.IsLoadingScene());
			Assert.True(camera.gameObject.activeSelf);
			Assert.True(RewiredUtilities.IsMapEnabled(0, RewiredMapCategory.Default));
			Assert.True(RewiredUtilities.IsMapEnabled(1, RewiredMapCategory.Default));
		}
	}
}
