using System.Reflection;
using Prinelix.Language;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Example
{
	/// <summary>
	/// What the boot scene (0) and the main-menu scene (1) hold, made when the scene loads, and the
	/// Rewired input data of the game's action and map-category ids.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// The order is the build index: SceneLoaded builds index 0 as the boot scene and index 1
		/// as the main menu, so swapping these two names changes which builder runs for which
		/// scene.
		/// </summary>
		public static readonly string[] BuildScenes = { "Boot", "MainMenu", "Intro", "Island", "MapEditor" };

		/// <summary>
		/// Sets up input and the scene list and loads the boot scene; each scene is filled in as it
		/// loads.
		/// </summary>
		public static void Start()
		{
			SceneManager.BuildScenes = BuildScenes;
			ConfigureInput();
			// Removing the handler before adding it keeps a second call to Start from subscribing
			// twice and building every scene twice.
			SceneManager.sceneLoaded -= SceneLoaded;
			SceneManager.sceneLoaded += SceneLoaded;
			SceneManager.LoadScene(0);
		}

		private static void SceneLoaded(Scene scene, LoadSceneMode mode)
		{
			Debug.Log("Host:: Scene " + scene.name + " loaded.");
			// Only build indices 0 and 1 are filled in; any other scene loads with nothing made by
			// this class.
			if (scene.buildIndex == 0) BuildBoot();
			else if (scene.buildIndex == 1) BuildMainMenu();
		}

		/// <summary>
		/// The input manager's data: every action of <see cref="RewiredAction"/>, every map category of
		/// <see cref="RewiredMapCategory"/>, and two players, the first with keyboard and mouse.
		/// </summary>
		public static void ConfigureInput()
		{
			// Each public static field becomes one map category, with its value as the id and its
			// name as the category name. The value must unbox to int, or the cast throws.
			foreach (var field in typeof(RewiredMapCategory).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				ReInput.StandIn.AddMapCategory((int)field.GetValue(null), field.Name);
			}
			foreach (var field in typeof(RewiredAction).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				// The action type comes from the field name alone. Names ending in Horizontal or
				// Vertical, or containing _Move_, become axes, and every other action becomes a
				// button, so renaming a field can change its type.
				var type = field.Name.EndsWith("Horizontal") || field.Name.EndsWith("Vertical") || field.Name.Contains("_Move_")
					? InputActionType.Axis : InputActionType.Button;
				ReInput.StandIn.AddAction((int)field.GetValue(null), field.Name, type);
			}
			// Order matters: the first player added is the one given keyboard and mouse.
			ReInput.StandIn.AddPlayer(true, true);
			ReInput.StandIn.AddPlayer(false, false);
		}

		/// <summary>
		/// The localization objects (kept across scenes), a canvas with its event system, the
		/// dialogue box host and the fader.
		/// </summary>
		public static GameObject BuildCommon()
		{
			// The guard on SceneLocalization.Instance stops a second scene load from adding
			// another localization set and another EventSystem.
			if (SceneLocalization.Instance == null)
			{
				var localization = new GameObject("Localization");
				localization.AddComponent<SceneLocalization>();
				localization.AddComponent<ScenePlatformLocalization>();

				// The EventSystem lives on this object, so it falls under the same guard and is
				// made once, not once per canvas.
				var userInterface = new GameObject("UserInterface", typeof(EventSystem));
				var provider = userInterface.AddComponent<PersistentUserInterfaceProvider>();
				Set(provider, "m_userInterface", userInterface.AddComponent<UnityEngine.UI.UserInterface>());
			}

			// A new canvas is made on every call, so each scene that builds gets its own.
			var canvas = Child(null, "Canvas");
			canvas.AddComponent<Canvas>();

			// Prefabs stays inactive: the dialogue box and button under it are only templates
			// handed to the fields below, and nothing here activates them.
			var prefabs = Child(canvas, "Prefabs", false);
			var box = Child<DialogueBoxViewAdapter>(prefabs, "DialogueBox");
			box.Title = Label(box.gameObject, "Title");
			box.Message = Label(box.gameObject, "Message");
			box.TitleHeaderImage = Child<UImageViewAdapter>(box.gameObject, "Header");
			box.InputField = Child<TMPInputFieldViewAdapter>(box.gameObject, "Input");
			Set(box, "_dialogueButtonPrefab", Button(prefabs, "DialogueButton"));
			Set(box, "_dialogueButtonContainer", Child(box.gameObject, "Buttons"));

			// Made inactive so DialogueBox does not wake before its prefab and container are set;
			// the SetActive(true) below wakes it with both in place.
			var dialogues = Child(canvas, "Dialogues", false);
			var host = dialogues.AddComponent<DialogueBox>();
			Set(host, "_dialoguePrefab", box);
			Set(host, "_dialogueContainer", Child(dialogues, "Container"));
			dialogues.SetActive(true);

			// Same order as the dialogues: the fader and its view wake only after _view and the
			// cover's parts are set.
			var faderObject = Child(canvas, "Fader", false);
			var fader = faderObject.AddComponent<Fader>();
			var view = faderObject.AddComponent<FaderView>();
			var cover = Child(faderObject, "Cover");
			Set(view, "_gameObject", cover);
			Set(view, "_canvasGroup", cover.AddComponent<UCanvasGroupViewAdapter>());
			Set(view, "_image", Child<UImageViewAdapter>(cover, "Image"));
			Set(view, "_customTexture", Child<UTextureViewAdapter>(cover, "Texture"));
			Set(fader, "_view", view);
			faderObject.SetActive(true);
			return canvas;
		}

		/// <summary>
		/// One intro screen, the title screen and the loading text.
		/// </summary>
		private static void BuildBoot()
		{
			var canvas = BuildCommon();

			// IntroSequence and IntroPlayer are plain objects made with new, so nothing wakes when
			// their fields are set. They reach the scene only through BootSequence's m_player.
			var intro = new IntroPlayer.IntroSequence();
			Set(intro, "m_container", Child(canvas, "StudioLogo", false));
			Set(intro, "m_displayTime", 2f);
			var player = new IntroPlayer();
			Set(player, "m_sequences", new[] { intro });

			var loadingText = Child(canvas, "LoadingText", false);
			var textScreen = loadingText.AddComponent<TMPTextScreenViewAdapter>();
			Set(textScreen, "_panel", Child(loadingText, "Panel", false));
			Set(textScreen, "_headerLabel", Label(loadingText, "Header"));
			loadingText.SetActive(true);

			// This sits at the scene root, not under the canvas, and stays inactive until the
			// player, the title container and the text screen are all set.
			var boot = Child(null, "BootSequence", false);
			var sequence = boot.AddComponent<BootSequence>();
			Set(sequence, "m_player", player);
			Set(sequence, "m_container", Child(canvas, "TitleScreen", false));
			Set(sequence, "m_textScreen", textScreen);
			boot.SetActive(true);
		}

		/// <summary>
		/// The main menu with its presenters, the loading screen and the Steam objects.
		/// </summary>
		private static void BuildMainMenu()
		{
			var canvas = BuildCommon();

			var steam = Child(null, "Steam", false);
			// SteamManager is looked up by name in the assembly that holds MainMenuPresenter,
			// rather than named as a type here.
			steam.AddComponent(typeof(MainMenuPresenter).Assembly.GetType("SteamManager"));
			steam.AddComponent<SteamLeaderboards>();
			steam.AddComponent<SteamWorkshop>();
			steam.SetActive(true);

			var loadingScreen = Child(canvas, "LoadingScreen", false);
			var loadingView = loadingScreen.AddComponent<ULoadingScreenViewAdapter>();
			Set(loadingView, "_panel", Child(loadingScreen, "Panel", false));
			Set(loadingView, "_loadingStatusLabel", Label(loadingScreen, "Status"));
			Set(loadingView, "_hintLabel", Label(loadingScreen, "Hint"));
			var loading = loadingScreen.AddComponent<LoadingScreenPresenter>();
			Set(loading, "_view", loadingView);

			var leaderboardsObject = Child(canvas, "Leaderboards", false);
			var leaderboardsView = leaderboardsObject.AddComponent<ULeaderboardsMenuViewAdapter>();
			Set(leaderboardsView, "_panel", Child(leaderboardsObject, "Panel", false));
			Set(leaderboardsView, "_backButton", Child<UButtonViewAdapter>(leaderboardsObject, "Back"));
			Set(leaderboardsView, "_leaderboardButtonContainer", Child(leaderboardsObject, "Boards").transform);
			Set(leaderboardsView, "_leaderboardEntryElementContainer", Child(leaderboardsObject, "Entries").transform);
			Set(leaderboardsView, "_retrievingLabel", Label(leaderboardsObject, "Retrieving"));
			Set(leaderboardsView, "_noLeaderboardEntriesLabel", Label(leaderboardsObject, "NoEntries"));
			var userEntry = Child<ULeaderboardEntryElement>(leaderboardsObject, "UserEntry");
			Set(userEntry, "_usernameLabel", Label(userEntry.gameObject, "Username"));
			Set(userEntry, "_rankLabel", Label(userEntry.gameObject, "Rank"));
			Set(userEntry, "_valueLabel", Label(userEntry.gameObject, "Value"));
			Set(leaderboardsView, "_userLeaderboardEntryElement", userEntry);
			var leaderboards = leaderboardsObject.AddComponent<LeaderboardsMenuPresenter>();
			Set(leaderboards, "_view", leaderboardsView);

			// The view wakes first and hands itself to the presenter, whose Awake then uses it.
			var root = Child(null, "MainMenuScene", false);
			var menu = Child(root, "MainMenu");
			var presenterObject = Child(root, "MainMenuPresenter");
			var presenter = presenterObject.AddComponent<MainMenuPresenter>();
			Set(presenter, "_loadingScreenPresenter", loading);
			Set(presenter, "_newGameMenuPresenter", presenterObject.AddComponent<NewGameMenuPresenter>());
			Set(presenter, "_optionsMenuPresenter", presenterObject.AddComponent<OptionsMenuPresenter>());
			Set(presenter, "_cartographerMenuPresenter", presenterObject.AddComponent<CartographerMenuPresenter>());
			Set(presenter, "_leaderboardsMenuPresenter", leaderboards);
			Set(presenter, "_mainMenuTrack", presenterObject.AddComponent<AudioSource>());
			Set(presenter, "_pauseMenuTrack", presenterObject.AddComponent<AudioSource>());

			var view = menu.AddComponent<UMainMenuViewAdapter>();
			var panel = Child(menu, "Panel", false);
			Set(view, "_mainMenuGameObject", panel);
			Set(view, "_canvas", panel.AddComponent<Canvas>());
			Set(view, "_canvasGroup", panel.AddComponent<UCanvasGroupViewAdapter>());
			var mainControls = Child(panel, "MainControls");
			Set(view, "_mainMenuControlGroup", mainControls);
			Set(view, "_continueGameButton", Button(mainControls, "Continue", "MAIN_MENU_BUTTON_CONTINUE"));
			Set(view, "_continueCoopButton", Button(mainControls, "ContinueCoop", "MAIN_MENU_BUTTON_CONTINUE_COOP"));
			Set(view, "_newGameButton", Button(mainControls, "NewGame", "MAIN_MENU_BUTTON_NEW_GAME"));
			Set(view, "_cartographerButton", Button(mainControls, "Cartographer", "MAIN_MENU_BUTTON_CARTOGRAPHER"));
			Set(view, "_leaderboardsButton", Button(mainControls, "Leaderboards", "MAIN_MENU_BUTTON_LEADERBOARDS"));
			Set(view, "_optionsButton", Button(mainControls, "Options", "MAIN_MENU_BUTTON_OPTIONS"));
			Set(view, "_quitToDesktopButton", Button(mainControls, "Quit", "MAIN_MENU_BUTTON_QUIT_TO_DESKTOP"));
			var pauseControls = Child(panel, "PauseControls", false);
			Set(view, "_pauseMenuControlGroup", pauseControls);
			Set(view, "_resumePauseButton", Button(pauseControls, "Resume", "MAIN_MENU_BUTTON_RESUME"));
			Set(view, "_optionsPauseButton", Button(pauseControls, "Options", "MAIN_MENU_BUTTON_OPTIONS"));
			Set(view, "_quitGamePauseButton", Button(pauseControls, "QuitGame", "MAIN_MENU_BUTTON_QUIT_GAME"));
			Set(view, "_quitToDesktopPauseButton", Button(pauseControls, "QuitToDesktop", "MAIN_MENU_BUTTON_QUIT_TO_DESKTOP"));
			Set(view, "_versionNumberLabel", Label(panel, "Version"));
			Set(view, "_versionTypeLabel", Label(panel, "VersionType"));
			Set(view, "_userNameLabel", Label(panel, "UserName"));
			Set(view, "_userDetailsDayLabel", Label(panel, "Days"));
			Set(view, "_userDetailsHoursLabel", Label(panel, "Hours"));
			Set(view, "_backgroundTexture", Child<UTextureViewAdapter>(menu, "Background"));

			// These two are activated before root, so their presenters have already run Awake when
			// MainMenuPresenter, which holds both in its fields, wakes.
			loadingScreen.SetActive(true);
			leaderboardsObject.SetActive(true);
			root.SetActive(true);
		}
	}
}
