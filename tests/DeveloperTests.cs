/*
 * Exercises the two developer consoles on hand-built scenes. The developer console test types
 * commands into an input field, submits them with simulated frames and reads back only the text
 * each command appended to the output label. It covers help, system info, options, setting the
 * game clock and dumping the log to a redirected home folder. The testing console tests check that
 * the prefab list matches the loaded prefab references, that a listed prefab is created ahead of
 * the player, and that fly mode and the FPS counter work. They also check that the slash key moves
 * input between the gameplay and menu maps. Objects are kept inactive while their fields are set
 * by reflection.
 */
using System;
using System.IO;
using System.Linq;
using Prinelix.Developer;
using Prinelix.Developer.UI;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prinelix.Tests
{
	public class DeveloperConsoleTests : EngineTest
	{
		/// <summary>
		/// HOME as it was when the test object was built. The log dump points HOME at the data
		/// folder, and Dispose puts this value back before the base reset.
		/// </summary>
		private readonly string _home = Environment.GetEnvironmentVariable("HOME");

		public override void Dispose()
		{
			Environment.SetEnvironmentVariable("HOME", _home);
			base.Dispose();
		}

		[Fact]
		public void CommandsTypedInTheConsoleAreAnswered()
		{
			// The clock and sky that devtools.time needs; the sky is not drawn here.
			new GameObject("GameTime").AddComponent<GameTime>();
			// The atmosphere is inactive while its sky dome is assigned, so it wakes with its
			// renderer. It is then disabled, so its per-frame updates do not run.
			var sky = new GameObject("Atmosphere");
			sky.SetActive(false);
			SurvivalRig.Set(sky.AddComponent<Atmosphere>(), "_skyDome", new GameObject("Sky Dome").AddComponent<MeshRenderer>());
			sky.SetActive(true);
			sky.GetComponent<Atmosphere>().enabled = false;

			// The console, its presenter and the console canvas of the boot scene.
			new GameObject("DeveloperConsole").AddComponent<DeveloperConsole>();
			new GameObject("DeveloperConsoleUI").AddComponent<DeveloperConsolePresenter>();
			var output = new GameObject("Output").AddComponent<ULabelViewAdapter>();
			var input = new GameObject("Input").AddComponent<UInputFieldViewAdapter>();
			var canvas = new GameObject("Canvas");
			// The canvas and the view start inactive. The view is activated only after the adapter
			// holds the canvas, output label, scrollbar and input field.
			canvas.SetActive(false);
			var view = new GameObject("Console View");
			view.SetActive(false);
			var adapter = view.AddComponent<UDeveloperConsoleViewAdapter>();
			SurvivalRig.Set(adapter, "_consoleCanvasGameObject", canvas);
			SurvivalRig.Set(adapter, "_outputLabel", output);
			SurvivalRig.Set(adapter, "_scrollbar", new GameObject("Scrollbar").AddComponent<UScrollbarViewAdapter>());
			SurvivalRig.Set(adapter, "_inputField", input);
			view.SetActive(true);
			// One frame so the console and its presenter are started before the first command.
			Engine.Frame();

			// Types a command and submits it; returns what the console printed for it.
			string Run(string command)
			{
				var field = input.GetComponent<InputField>();
				field.text = command;
				// Submit is held for one frame before onEndEdit fires and is released after it, so
				// the console sees the edit end while submit is down.
				UnityEngine.Input.SetButton("Submit", true);
				Engine.Frame();
				// The output is read after the press frame and before the submit, with a null
				// label counting as empty. The result is the text that comes after that length, so
				// only what the console appended is returned.
				string before = output.Text ?? string.Empty;
				field.onEndEdit.Invoke(command);
				UnityEngine.Input.SetButton("Submit", false);
				Engine.Frame();
				return output.Text.Substring(before.Length);
			}

			string help = Run("help list");
			Assert.Contains("fps", help);
			Assert.DoesNotContain("devtools.god", help);
			Assert.Contains("show frames per second counter", Run("help fps"));
			Assert.Contains("Processor Count: " + Environment.ProcessorCount, Run("devtools.system"));
			Assert.Contains("Field Of View:", Run("devtools.options list"));
			// Hour 12 moves the game clock, which is checked to three decimal places. Hour 25 is
			// outside the accepted range and gets the range message instead.
			Assert.Contains("Success.", Run("devtools.time 12"));
			Assert.Equal(12f, GameTime.Instance.MilitaryTime, 3);
			Assert.Contains("Invalid parameter. Enter a number between", Run("devtools.time 25"));

			// HOME is pointed at the test's data folder and a Desktop folder is made there. The
			// dump is expected to write Log.txt into it, which is then read back.
			Environment.SetEnvironmentVariable("HOME", DataPath);
			Directory.CreateDirectory(Path.Combine(DataPath, "Desktop"));
			Assert.Contains("Success. Log file saved to:", Run("devtools.log.dump"));
			Assert.Contains("Stranded Deep Log File", File.ReadAllText(Path.Combine(DataPath, "Desktop", "Log.txt")));
		}
	}

	public class TestingConsoleTests : EngineTest
	{
		// The player and the main camera of the game scene: fly mode and object creation act on
		// them. Movement is not driven here (no input).
		private static DeveloperMode ComposePlayer(Vector3 position, float cameraYaw)
		{
			var root = new GameObject("Player");
			root.SetActive(false);
			root.transform.position = position;
			var player = root.AddComponent<Player>();
			var movement = root.AddComponent<Movement>();
			movement.enabled = false;
			var developerMode = root.AddComponent<DeveloperMode>();
			SurvivalRig.Set(player, "_movement", movement);
			SurvivalRig.Set(player, "_developerMode", developerMode);
			root.SetActive(true);
			// The player's fields are set while the root is inactive. After activation, the
			// developer mode gets its player and the player is registered as the local one.
			developerMode.SetPlayer(player);
			PlayerRegistry.LocalPlayer = player;

			var camera = new GameObject("Main Camera").AddComponent<Camera>();
			camera.tag = "MainCamera";
			// Pitch 30 and yaw 90, so the camera looks down and along +x. The prefab is expected
			// at (11, 2, 5): one unit along x from the player at (10, 2, 5) and at the player's
			// height. So placement follows the camera's heading but not its pitch.
			camera.transform.rotation = Quaternion.Euler(30f, cameraYaw, 0f);
			return developerMode;
		}

		private static ULabelButtonViewAdapter LabelButton(string name)
		{
			var button = new GameObject(name);
			// The label button adapter is added after a label on the same object.
			button.AddComponent<ULabelViewAdapter>();
			return button.AddComponent<ULabelButtonViewAdapter>();
		}

		// The testing console of the game scene: the console, its panel, buttons and list.
		private static UTestingConsoleViewAdapter ComposeConsole()
		{
			// The prefab list is read once per run; an earlier test's engine reset dropped its assets.
			Prinelix.Serialization.Prefabs.LoadPrefabs();
			new GameObject("TestingConsole").AddComponent<TestingConsole>();
			// The list element template is the prefab loaded from Resources. A Text and a Button
			// are added to that loaded object, and each listed element is later read through them.
			var element = Resources.Load<UPrefabListElement>("UI/Prefab List Element");
			element.Text = element.gameObject.AddComponent<Text>();
			element.Button = element.gameObject.AddComponent<Button>();

			var view = new GameObject("Testing Console View");
			view.SetActive(false);
			// The adapter and its panel start inactive; the view is activated only after every
			// field is set.
			var adapter = view.AddComponent<UTestingConsoleViewAdapter>();
			var panel = new GameObject("Panel");
			panel.SetActive(false);
			SurvivalRig.Set(adapter, "_testingConsolePanel", panel);
			SurvivalRig.Set(adapter, "_flyModeButton", LabelButton("Fly Mode"));
			SurvivalRig.Set(adapter, "_createPrefabButton", LabelButton("Create"));
			SurvivalRig.Set(adapter, "_prefabListElementPrefab", element);
			SurvivalRig.Set(adapter, "_prefabListContainer", new GameObject("Prefab List"));
			view.SetActive(true);
			return adapter;
		}

		[Fact]
		public void ListedPrefabIsCreatedAheadOfThePlayerFlyModeSwitchesAndFpsShows()
		{
			DeveloperMode developerMode = ComposePlayer(new Vector3(10f, 2f, 5f), 90f);
			UTestingConsoleViewAdapter view = ComposeConsole();
			var fps = new GameObject("FPS");
			fps.SetActive(false);
			Text fpsText = fps.AddComponent<Text>();
			// The counter gets its text while inactive. After the first frame that text is
			// expected disabled, until FPSCounter.Enable(true) is called.
			SurvivalRig.Set(fps.AddComponent<FPSCounter>(), "_text", fpsText);
			fps.SetActive(true);
			Engine.Frame();
			Assert.False(fpsText.enabled);

			UPrefabListElement[] listed = view.PrefabListContainer.GetComponentsInChildren<UPrefabListElement>();
			// Each loaded prefab reference is listed once, labelled with its prefab's name and
			// sorted by name.
			Assert.Equal(Prinelix.Serialization.Prefabs.PrefabReferences.Select(p => p.Prefab.name).OrderBy(n => n), listed.Select(e => e.Text.text));

			// Clicking the first element selects it, and Create then instantiates that prefab. The
			// copy is found by the "(Clone)" suffix Unity gives instantiated objects.
			listed[0].Button.onClick.Invoke();
			view.CreatePrefabButton.PerformClick();
			Engine.Frame();
			GameObject created = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == listed[0].Prefab.name + "(Clone)");
			Assert.NotNull(created);
			Assert.True(Vector3.Distance(new Vector3(11f, 2f, 5f), created.transform.position) < 1e-4f);

			// One click turns on fly mode, and with it god mode on the player's movement.
			view.FlyModeButton.PerformClick();
			Assert.True(developerMode.InFlyMode);
			Assert.True(developerMode.Player.Movement.GodMode);

			FPSCounter.Enable(true);
			// 40 frames let the counter measure and write its reading in the colour markup shown.
			Engine.Run(40);
			Assert.Equal("<color=#42FF00>60.00 FPS</color>", fpsText.text);
		}

		[Fact]
		public void ClosingTheConsoleGivesGameplayInputBack()
		{
			// Input is configured before the console exists; the assertions below read players 0
			// and 1.
			InputRig.Configure(2);
			ComposeConsole();
			Engine.Frame();

			void PressSlash()
			{
				UnityEngine.Input.SetKey(KeyCode.Slash, true);
				Engine.Frame();
				UnityEngine.Input.SetKey(KeyCode.Slash, false);
				Engine.Frame();
			}

			// The first press opens the console: player 1's gameplay map turns off and the
			// keyboard's menu cancel binding turns on.
			PressSlash();
			Assert.False(RewiredUtilities.IsMapEnabled(1, RewiredMapCategory.Default));
			Assert.True(InputRig.KeyboardBinding(RewiredMapCategory.Menu, RewiredAction.UI_Cancel).controllerMap.enabled);

			// The second press closes it. Both players' gameplay maps and the keyboard jump
			// binding come back on, while player 1's menu map and the cancel binding go off again.
			PressSlash();
			Assert.True(RewiredUtilities.IsMapEnabled(0, RewiredMapCategory.Default));
			Assert.True(RewiredUtilities.IsMapEnabled(1, RewiredMapCategory.Default));
			Assert.False(RewiredUtilities.IsMapEnabled(1, RewiredMapCategory.Menu));
			Assert.True(InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump).controllerMap.enabled);
			Assert.False(InputRig.KeyboardBinding(RewiredMapCategory.Menu, RewiredAction.UI_Cancel).controllerMap.enabled);
		}
	}
}
