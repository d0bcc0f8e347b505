/*
 * Drives the cartographer menu from start to finish: a raw heightmap is imported and saved as a
 * local map, the menu lists it, a drag drops it onto a world slot, and Apply writes the world so
 * that a reload finds it. The constructor builds the shared canvas and the menu's presenter and
 * view adapter, setting each serialized field through SceneBuilder.Set. The default map list is
 * emptied before and after each test, so only the saved map is listed. Input goes through the same
 * handler interfaces and button events that the UI event system would call.
 */
using System.IO;
using Prinelix.Example;
using Prinelix.Serialization.Json;
using Prinelix.Terrain;
using Prinelix.UI;
using Prinelix.UI.MapEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class CartographerTests : EngineTest
	{
		private CartographerMenuPresenter _menu;
		private UCartographerMenuViewAdapter _view;

		public CartographerTests()
		{
			Scenes.ConfigureInput();
			var canvas = Scenes.BuildCommon();
			// Emptied so the menu lists only maps a test saves; Dispose empties it again for the
			// next test.
			Maps.DefaultMapList.Clear();
			Compose(canvas);
			// One frame lets the components composed above run their start-up before a test uses
			// them.
			Engine.Frame();
		}

		/// <summary>
		/// What the main menu scene holds for the cartographer: the presenter with its tooltip, and
		/// the view with the world slot and map list element prefabs.
		/// </summary>
		private void Compose(GameObject canvas)
		{
			new GameObject("Steam").AddComponent<SteamWorkshop>();
			var presenterObject = Child(null, "Cartographer");
			_menu = presenterObject.AddComponent<CartographerMenuPresenter>();
			var tooltip = presenterObject.AddComponent<CartographerWorldMapTooltipPresenter>();
			Set(_menu, "_tooltipPresenter", tooltip);

			// The root is built inactive and activated at the end, so the view adapter wakes with
			// all its fields set.
			var root = Child(canvas, "CartographerMenu", false);
			// The prefabs holder stays inactive, so the slot and list element act only as
			// templates for the view.
			var prefabs = Child(root, "Prefabs", false);
			var slot = Child<UWorldMapSlot>(prefabs, "MapSlot");
			Set(slot, "_previewImage", Child<UTextureViewAdapter>(slot.gameObject, "Preview"));
			Set(slot, "_button", Child<UButtonViewAdapter>(slot.gameObject, "Button"));
			var element = Child<UMapListElement>(prefabs, "MapListElement");
			foreach (var label in new[] { "_nameLabel", "_descriptionLabel", "_authorLabel", "_versionLabel" })
			{
				Set(element, label, Label(element.gameObject, label));
			}
			Set(element, "_previewImage", Child<UTextureViewAdapter>(element.gameObject, "Preview"));
			Set(element, "_editButton", Button(element.gameObject, "Edit"));
			Set(element, "_deleteButton", Button(element.gameObject, "Delete"));

			var tooltipView = Child<UCartographerWorldMapTooltipViewAdapter>(root, "Tooltip");
			Set(tooltipView, "_tooltipGameObject", Child(tooltipView.gameObject, "Panel"));
			Set(tooltipView, "_canvasGroup", tooltipView.gameObject.AddComponent<UCanvasGroupViewAdapter>());
			foreach (var label in new[] { "_nameLabel", "_authorLabel", "_descriptionLabel", "_versionNumberLabel", "_statusLabel" })
			{
				Set(tooltipView, label, Label(tooltipView.gameObject, label));
			}

			_view = root.AddComponent<UCartographerMenuViewAdapter>();
			var panel = Child(root, "Panel");
			Set(_view, "_cartographerPanelGameObject", panel);
			Set(_view, "_canvasGroup", panel.AddComponent<UCanvasGroupViewAdapter>());
			var handle = Child<UMapHandle>(panel, "MapHandle");
			Set(handle, "_handleSprite", Child<UTextureViewAdapter>(handle.gameObject, "Sprite"));
			Set(_view, "_mapHandle", handle);
			Set(_view, "_mapSlotPrefab", slot);
			Set(_view, "_mapSlotsContainer", Child(panel, "World"));
			Set(_view, "_mapListElementPrefab", element);
			Set(_view, "_localMapListContainer", Child(panel, "LocalMaps"));
			Set(_view, "_remoteMapListContainer", Child(panel, "RemoteMaps"));
			Set(_view, "_searchInputField", Child<TMPInputFieldViewAdapter>(panel, "Search"));
			Set(_view, "_retrievingLabel", Label(panel, "Retrieving"));
			Set(_view, "_noMapsLabel", Label(panel, "NoMaps"));
			Set(_view, "_localMapsButton", Child<UButtonViewAdapter>(panel, "Local"));
			Set(_view, "_remoteMapsButton", Child<UButtonViewAdapter>(panel, "Remote"));
			// Each label button gets its own label child before it is handed to the view.
			foreach (var button in new[] { "_randomizeButton", "_applyButton", "_createIslandButton", "_cancelButton" })
			{
				var adapter = Child<ULabelButtonViewAdapter>(panel, button);
				Set(adapter, "_label", Child<ULabelViewAdapter>(adapter.gameObject, "Label"));
				Set(_view, button, adapter);
			}
			Set(_view, "_worldSeedLabel", Label(panel, "Seed"));
			Set(_view, "_infoLabel", Label(panel, "Info"));
			root.SetActive(true);
		}

		public override void Dispose()
		{
			Maps.DefaultMapList.Clear();
			base.Dispose();
		}

		/// <summary>
		/// Invokes the button's onClick directly, with no pointer events involved.
		/// </summary>
		private static void Click(IButtonViewAdapter button)
		{
			((UButtonViewAdapter)button).GetUnderlyingElement().onClick.Invoke();
		}

		/// <summary> A 16-bit little-endian raw heightmap, as terrain tools export it. </summary>
		private string WriteRawHeightmap()
		{
			// 257×257 samples of two bytes each, low byte first.
			var bytes = new byte[257 * 257 * 2];
			for (int i = 0; i < 257 * 257; i++)
			{
				// Sample i lies in row i/257 and column i%257, with height row*200+column: row 0
				// column 3 is 3, row 256 column 3 is 51203, and the largest, 51456, still fits in
				// 16 bits.
				ushort height = (ushort)(i / 257 * 200 + i % 257);
				bytes[i * 2] = (byte)(height & 0xff);
				bytes[i * 2 + 1] = (byte)(height >> 8);
			}
			var path = Path.Combine(DataPath, "reef.raw");
			File.WriteAllBytes(path, bytes);
			return path;
		}

		/// <summary> Drags a map list element onto a world slot, as the event system delivers it. </summary>
		private static void DragOnto(UMapListElement element, UWorldMapSlot slot)
		{
			// The same pointer data goes through begin drag, drag, drop and end drag in that
			// order, as in a real drag.
			var data = new PointerEventData(EventSystem.main) { position = new Vector2(100f, 100f) };
			((IBeginDragHandler)element).OnBeginDrag(data);
			((IDragHandler)element).OnDrag(data);
			((IDropHandler)slot).OnDrop(data);
			((IEndDragHandler)element).OnEndDrag(data);
		}

		[Fact]
		public void ImportedLocalMapReplacesAWorldCellAndIsSaved()
		{
			// Fixed random seed and world seed, so the generated world grid repeats.
			UnityEngine.Random.InitState(8);
			WorldScene.CreateWorldFiles("12345678");
			// The imported heights are saved as a map in the local maps folder, which is where
			// Show lists it from.
			var heights = World.ImportHeightmapFromRawFile(WriteRawHeightmap());
			var reef = new Map { ObjectData = new JObject(), HeightmapData = heights };
			reef.EditorData.Name = "REEF";
			Maps.SaveMap(reef, FilePath.LOCAL_MAPS_FOLDER);

			_menu.Show();
			var element = _view.LocalMapListContainer.GetComponentInChildren<UMapListElement>();
			Assert.Equal("REEF", element.NameLabel.Text);
			// The eighth slot in the container, which the test expects to stand for world cell
			// [1,2].
			var slot = _view.MapSlotsContainer.transform.GetChild(7).GetComponent<UWorldMapSlot>();
			DragOnto(element, slot);
			Assert.Equal("REEF", World.MapList[1, 2].EditorData.Name);
			Assert.Same(World.MapList[1, 2], slot.Map);

			int inserted = -1;
			// WorldApplied reports how many maps Apply inserted; here that is one, the dropped
			// reef.
			_menu.WorldApplied += (sender, args) => inserted = args.MapsInserted;
			Click(_view.ApplyButton);
			Assert.Equal(1, inserted);
			Assert.False(_view.Visible);

			// Loading from disk shows that Apply saved the changed grid.
			Assert.True(World.LoadWorld().Succeeded);
			var loaded = World.MapList[1, 2];
			Assert.Equal("REEF", loaded.EditorData.Name);
			// The file's first row becomes the map's last one.
			Assert.Equal(3f / 65535f, loaded.HeightmapData[256, 3], 5);
			Assert.Equal((256 * 200 + 3) / 65535f, loaded.HeightmapData[0, 3], 4);
		}
	}
}
