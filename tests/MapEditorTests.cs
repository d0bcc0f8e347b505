/*
 * Tests of the map editor's save flow. Compose builds the editor scene by hand, and it can be run
 * again after Engine.Reset to open a saved map. The tests place an object, save the map through
 * the save menu's fields and button, and then load, reopen and delete it from disk. They also
 * check that a save is refused, or held for a question, when the name or description is empty,
 * when a map is already on disk, or when the id is reserved. The default map list is cleared in
 * the constructor and in Dispose, and Dispose deletes the default map folders that the tests
 * write.
 */
using System.IO;
using System.Linq;
using LE_LevelEditor;
using LE_LevelEditor.Core;
using Prinelix.Terrain;
using Prinelix.UI;
using Prinelix.UI.MapEditor;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prinelix.Tests.WorldScene;

namespace Prinelix.Tests
{
	public class MapEditorTests : EngineTest
	{
		/// <summary>
		/// This is the prefab id of the only placeable object, and the restored object must carry
		/// it after the map is reopened.
		/// </summary>
		private const string ROCK_ID = "rock";

		private MapEditorMenuPresenter _menu;
		private UMapEditorSaveMenuViewAdapter _saveView;

		public MapEditorTests()
		{
			ReInput.StandIn.AddPlayer(true, true);
			Maps.DefaultMapList.Clear();
		}

		/// <summary>
		/// What the map editor scene holds, opened on the given map (null: a new one): the terrain
		/// tile, the editor with one placeable object, the pause and save menus and the dialogue host.
		/// </summary>
		private void Compose(Map toEdit)
		{
			new GameObject("SteamManager").AddComponent(typeof(SaveManager).Assembly.GetType("SteamManager"));
			// MAP_TO_EDIT is static. It is set before any of the editor's objects are activated,
			// and a later Compose replaces it.
			MapEditorMenuPresenter.MAP_TO_EDIT = toEdit;
			DialogueHost();

			var tile = new GameObject("Tile").AddComponent<LE_ZoneTileGenerator>();
			tile.terrain = new GameObject("Terrain").AddComponent<UnityEngine.Terrain>();
			// The resolution matches the 257 by 257 block that the test reads with GetHeights.
			tile.terrain.terrainData = new TerrainData { heightmapResolution = 257 };

			var editorObject = new GameObject("Editor");
			// The editor object stays inactive while its private fields are filled, so its Awake
			// and OnEnable run only once they are set.
			editorObject.SetActive(false);
			var editor = editorObject.AddComponent<LE_LevelEditorMain>();
			var rock = new GameObject("Rock").AddComponent<LE_Object>();
			rock.PrefabId = ROCK_ID;
			// The reference object is a template and stays inactive; the test places an active
			// copy of it.
			rock.gameObject.SetActive(false);
			Set(editor, "_mapObjectReferences", new[] { rock });
			Set(editor, "_objectDumpContainer", new GameObject("Objects").transform);
			editorObject.SetActive(true);

			var saveObject = new GameObject("SaveMenu");
			saveObject.SetActive(false);
			var saveMenu = saveObject.AddComponent<MapEditorSaveMenuPresenter>();
			_saveView = saveObject.AddComponent<UMapEditorSaveMenuViewAdapter>();
			Set(_saveView, "_savePanel", new GameObject("Panel"));
			Set(_saveView, "_saveButton", Button("Save"));
			Set(_saveView, "_backButton", Button("Back"));
			Set(_saveView, "_nameInputField", Field("Name"));
			Set(_saveView, "_descriptionInputField", Field("Description"));
			Set(_saveView, "_previewImage", new GameObject("Preview").AddComponent<UImageViewAdapter>());

			var menuObject = new GameObject("PauseMenu");
			menuObject.SetActive(false);
			_menu = menuObject.AddComponent<MapEditorMenuPresenter>();
			Set(_menu, "_saveMenuPresenter", saveMenu);
			var menuView = menuObject.AddComponent<UMapEditorViewAdapter>();
			Set(menuView, "_mapEditorCanvas", new GameObject("Canvas"));
			Set(menuView, "_resumeButton", Button("Resume"));
			Set(menuView, "_saveButton", Button("Save"));
			Set(menuView, "_quitButton", Button("Quit"));
			menuView._mapTitleLabel = new GameObject("Title").AddComponent<ULabelViewAdapter>();

			saveObject.SetActive(true);
			menuObject.SetActive(true);
			// One frame lets the newly activated components run their Start methods.
			Engine.Frame();
		}

		public override void Dispose()
		{
			Maps.DefaultMapList.Clear();
			// The reserved-id test saves a map into the default maps folder; each subfolder found
			// there is deleted.
			if (Directory.Exists(FilePath.DEFAULT_MAPS_FOLDER))
			{
				Maps.DeleteMapFolder(Directory.GetDirectories(FilePath.DEFAULT_MAPS_FOLDER));
			}
			base.Dispose();
		}

		private static ULabelButtonViewAdapter Button(string name)
		{
			var button = new GameObject(name).AddComponent<ULabelButtonViewAdapter>();
			Set(button, "_label", new GameObject("Label").AddComponent<ULabelViewAdapter>());
			return button;
		}

		private static UInputFieldViewAdapter Field(string name)
		{
			return new GameObject(name).AddComponent<UInputFieldViewAdapter>();
		}

		/// <summary>
		/// Dialogue box and button templates sit under an inactive Prefabs object so that they
		/// never run themselves. The DialogueBox host is filled while inactive and then switched
		/// on.
		/// </summary>
		private static void DialogueHost()
		{
			new GameObject("UserInterface").AddComponent<PersistentUserInterfaceProvider>();
			var prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			var boxObject = new GameObject("DialogueBox");
			boxObject.transform.SetParent(prefabs.transform);
			var box = boxObject.AddComponent<DialogueBoxViewAdapter>();
			box.Title = new GameObject("Title").AddComponent<TMPLabelViewAdapter>();
			box.Message = new GameObject("Message").AddComponent<TMPLabelViewAdapter>();
			box.TitleHeaderImage = new GameObject("Header").AddComponent<UImageViewAdapter>();
			box.InputField = new GameObject("Input").AddComponent<TMPInputFieldViewAdapter>();
			foreach (var part in new Component[] { box.Title, box.Message, box.TitleHeaderImage, box.InputField })
			{
				part.transform.SetParent(box.transform);
			}
			var button = new GameObject("DialogueButton").AddComponent<TMPLabelButtonViewAdapter>();
			var label = new GameObject("Label").AddComponent<TMPLabelViewAdapter>();
			label.transform.SetParent(button.transform);
			Set(button, "_label", label);
			button.transform.SetParent(prefabs.transform);
			Set(box, "_dialogueButtonPrefab", button);
			var buttons = new GameObject("Buttons");
			buttons.transform.SetParent(box.transform);
			Set(box, "_dialogueButtonContainer", buttons);

			var dialogues = new GameObject("Dialogues");
			dialogues.SetActive(false);
			var host = dialogues.AddComponent<DialogueBox>();
			Set(host, "_dialoguePrefab", box);
			var container = new GameObject("Container");
			container.transform.SetParent(dialogues.transform);
			Set(host, "_dialogueContainer", container);
			dialogues.SetActive(true);
		}

		/// <summary>
		/// Invokes the button's onClick directly, so no pointer event or input module is needed.
		/// </summary>
		private static void Click(IButtonViewAdapter button)
		{
			((UButtonViewAdapter)button).GetUnderlyingElement().onClick.Invoke();
		}

		/// <summary>
		/// The save menu must already be open, through SaveButton_Click, before its fields are
		/// filled and Save is pressed.
		/// </summary>
		private void Save(string name, string description)
		{
			_saveView.NameInputField.Text = name;
			_saveView.DescriptionInputField.Text = description;
			Click(_saveView.SaveButton);
		}

		[Fact]
		public void MapIsMadeSavedLoadedAndDeleted()
		{
			Compose(null);
			var placed = Object.Instantiate(LE_LevelEditorMain.Instance.MapObjectReferences[0], LE_LevelEditorMain.Instance.ObjectDumpContainer);
			placed.gameObject.SetActive(true);
			placed.transform.position = new Vector3(3f, 4f, 5f);
			// Cast<float> flattens the 257 by 257 height array, so this takes its highest value.
			float peak = LE_ZoneTileGenerator.Instance.terrain.terrainData.GetHeights(0, 0, 257, 257).Cast<float>().Max();

			_menu.SaveButton_Click(null);
			var preview = new Texture2D(2, 3);
			for (int i = 0; i < 6; i++)
			{
				// Each pixel gets a distinct colour; i = 5 gives pixel (1, 2) with (200, 7, 250,
				// 105), so a reordered or lossy round trip would show.
				preview.SetPixel(i % 2, i / 2, new Color32((byte)(40 * i), 7, (byte)(255 - i), (byte)(100 + i)));
			}
			// The preview bytes are set on the map the open save menu holds, before Save writes
			// it.
			_saveView.GetComponent<MapEditorSaveMenuPresenter>().CurrentMap.EditorData.LargePreviewImageBytes = preview.EncodeToPNG();
			Save("my isle", "A reef.");

			var map = Maps.LoadLocalMaps(out LoadingResult result).Single();
			Assert.True(result.Succeeded);
			// The typed name comes back upper-cased.
			Assert.Equal("MY ISLE", map.EditorData.Name);
			Assert.Equal("A reef.", map.EditorData.Description);
			Assert.Equal(1, map.EditorData.VersionNumber);
			Assert.Equal(preview.GetPixels(), map.EditorData.LargePreviewImage.GetPixels());
			// Map files keep heights as 16-bit values, so they come back to within 1/65535.
			Assert.Equal(peak, map.HeightmapData.Cast<float>().Max(), 2e-5);

			// The cartographer opens the saved map in a new editor scene.
			Engine.Reset();
			// After the reset the scene is rebuilt with the saved map as MAP_TO_EDIT, and two
			// frames let it load.
			Compose(map);
			Engine.Run(2);
			Assert.Equal(peak, LE_ZoneTileGenerator.Instance.terrain.terrainData.GetHeights(0, 0, 257, 257).Cast<float>().Max(), 2e-5);
			// GetComponentsInChildren(true) also finds inactive objects, so Single shows that
			// exactly one object came back.
			var restored = LE_LevelEditorMain.Instance.ObjectDumpContainer.GetComponentsInChildren<LE_Object>(true).Single();
			Assert.Equal(ROCK_ID, restored.PrefabId);
			Assert.Equal(new Vector3(3f, 4f, 5f), restored.transform.position);

			Maps.DeleteMap(map);
			Assert.Empty(Maps.LoadLocalMaps(out result));
		}

		[Fact]
		public void SaveChecksNameRefusesReservedIdsAndAsksBeforeOverwriting()
		{
			Compose(null);
			_menu.SaveButton_Click(null);

			Save("", "A reef.");
			Assert.Equal("MAP_EDITOR_SAVE_MENU_DB_SAVE_NAME_DESC", DialogueBox.ActiveDialogueBox.Message.Text);
			Save("isle", "");
			Assert.Equal("MAP_EDITOR_SAVE_MENU_DB_SAVE_DESCRIPTION_DESC", DialogueBox.ActiveDialogueBox.Message.Text);
			// Neither refused save has created the local maps folder.
			Assert.False(Directory.Exists(FilePath.LOCAL_MAPS_FOLDER));

			Save("isle", "A reef.");
			Maps.LoadLocalMaps(out LoadingResult result);
			_menu.SaveButton_Click(null);
			Save("other isle", "A reef.");
			// Saving the same open map under a new name stops at a question while the map is on
			// disk, and the stored name stays ISLE until a button is pressed.
			var dialogue = DialogueBox.ActiveDialogueBox;
			Assert.Equal("MAP_EDITOR_SAVE_MENU_DB_SAVE_EXISTING_DESC", dialogue.Message.Text);
			Assert.Equal("ISLE", Maps.LoadLocalMaps(out result).Single().EditorData.Name);
			// The first dialogue button goes ahead: the one local map is replaced, not joined by a
			// second.
			Click(dialogue.GetComponentsInChildren<TMPLabelButtonViewAdapter>()[0]);
			Assert.Equal("OTHER ISLE", Maps.LoadLocalMaps(out result).Single().EditorData.Name);

			// A map holding the id of a map shipped with the game is refused.
			Maps.SaveMap(Maps.UserMapList.Single(), FilePath.DEFAULT_MAPS_FOLDER);
			// Copying the user map into the default folder and loading the defaults makes its id
			// one shipped with the game.
			Maps.LoadDefaultMaps(out result);
			_menu.SaveButton_Click(null);
			Save("third isle", "A reef.");
			Assert.Equal("MAP_EDITOR_SAVE_MENU_DB_SAVE_RESERVED_DESC", DialogueBox.ActiveDialogueBox.Message.Text);
			// The refused save leaves the local map as it was.
			Assert.Equal("OTHER ISLE", Maps.LoadLocalMaps(out result).Single().EditorData.Name);
		}
	}
}
