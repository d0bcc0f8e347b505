using Prinelix.Crafting;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class InventoryTests : EngineTest
	{
		private static T Element<T>(GameObject prefabs) where T : InventoryRadialMenuElement
		{
			var element = Child<T>(prefabs, typeof(T).Name);
			var view = element.gameObject.AddComponent<UInventoryRadialMenuElementViewAdapter>();
			element.gameObject.AddComponent<Animator>();
			Set(view, "_selectable", element.gameObject.AddComponent<SelectableBase>());
			Set(view, "_image", Child<UFilledImageViewAdapter>(element.gameObject, "Image"));
			Set(view, "_depletedImage", Child<UImageViewAdapter>(element.gameObject, "Depleted"));
			Set(view, "_quantityGroup", Child(element.gameObject, "Quantity"));
			Set(view, "_quantityLabel", Label(element.gameObject, "QuantityLabel"));
			Set(element, "_view", view);
			return element;
		}

		/// <summary>
		/// What the player UI's canvas holds for the backpack: the inventory menu with its radial
		/// menu and view (item and empty-hand element prefabs, placed on a ring) and the storage
		/// menu it gives way to (closed). The UI hands its player to them.
		/// </summary>
		private static void ComposeMenu(HandsRig rig)
		{
			var canvas = Child(null, "Canvas", false);
			canvas.AddComponent<Canvas>();
			var menu = Child(canvas, "InventoryMenu");
			var view = menu.AddComponent<UInventoryRadialMenuViewAdapter>();
			Set(view, "_menuGameObject", Child(menu, "Menu"));
			var prefabs = Child(menu, "Prefabs", false);
			Set(view, "_elementPrefab", Element<InventoryRadialMenuElement>(prefabs));
			Set(view, "_emptyHandElementPrefab", Element<CustomRadialMenuElement>(prefabs));
			Set(view, "_elementPlaceholderPrefab", new TransformViewAdapter(Child(prefabs, "Placeholder").transform));
			Set(view, "_elementContainer", new TransformViewAdapter(Child(menu, "Elements").transform));
			Set(view, "_pooledElementContainer", new TransformViewAdapter(prefabs.transform));
			Set(view, "_selector", Child<UImageViewAdapter>(menu, "Selector"));
			foreach (string label in new[] { "_titleLabel", "_descriptionLabel", "_classificationLabel", "_healthLabel" })
				Set(view, label, Label(menu, label));
			Set(view, "_canvasGroup", Child<UCanvasGroupViewAdapter>(menu, "Group"));
			Set(view, "_detailsCanvasGroup", Child<UCanvasGroupViewAdapter>(menu, "Details"));
			var radial = menu.AddComponent<InventoryRadialMenuPresenter>();
			Set(radial, "_view", view);
			var presenter = menu.AddComponent<InventoryMenuPresenter>();
			Set(presenter, "_radialPresenter", radial);
			Set(presenter, "_storagePresenter", Child(prefabs, "StorageMenu").AddComponent<StorageMenuPresenter>());
			radial.SetPlayer(rig.Player);
			presenter.SetPlayer(rig.Player);
			canvas.SetActive(true);
		}

		/// <summary>Holds the backpack key (the menu opens) or lets it go (it closes).</summary>
		private static void HoldMenuKey(bool held)
		{
			ReInput.StandIn.SetButton(0, RewiredAction.Inventory_Menu, held);
			Engine.Run(2);
		}

		private static void Click(int action)
		{
			ReInput.StandIn.SetButton(0, action, true);
			Engine.Frame();
			ReInput.StandIn.SetButton(0, action, false);
		}

		[Fact]
		public void ItemHighlightedInTheMenuIsDroppedOrTakenInHandWhenTheMenuCloses()
		{
			Example.Scenes.BuildCommon();
			HandsRig rig = HandsRig.Create();
			ComposeMenu(rig);
			var rock = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK);
			var stick = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK);
			var log = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LOG);
			rig.Storage.Push(rock);
			rig.Storage.Push(stick);
			rig.Holder.Pickup(log);
			ReInput.StandIn.SetAxis(0, RewiredAction.Radial_Menu_Vertical, 1f);

			// The open menu highlights the element the stick points at: up is the first slot.
			// Dropped from there, the item leaves the backpack into the world; the hand keeps what
			// it holds.
			HoldMenuKey(true);
			Click(RewiredAction.UI_Secondary);
			HoldMenuKey(false);
			Assert.False(rig.Storage.Has(rock));
			Assert.Null(rock.transform.parent);
			Assert.Same(log, rig.Holder.CurrentObject);

			// Letting go takes the highlighted item in hand, and so does a click.
			HoldMenuKey(true);
			HoldMenuKey(false);
			Assert.Same(stick, rig.Holder.CurrentObject);
			HoldMenuKey(true);
			Click(RewiredAction.UI_Confirm);
			Assert.Same(log, rig.Holder.CurrentObject);
			Assert.True(rig.Storage.Has(stick));
		}

		[Fact]
		public void ItemsStackByTypeAndTheSelectedOneIsHeld()
		{
			HandsRig rig = HandsRig.Create();
			var storage = (SlotStorage)rig.Inventory.GetSlotStorage();

			for (int i = 0; i < 25; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LEAVES)));
			for (int i = 0; i < 2; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_LOG)));
			var rock = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK);
			Assert.True(storage.Push(rock));
			for (int i = 0; i < 4; i++)
				Assert.True(storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK)));

			Assert.Equal(new[] { 24, 1, 1, 1, 4, 1, 0, 0, 0, 0 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(storage.SlotData, slot => slot.Objects.Count)));
			Assert.False(rock.gameObject.activeSelf);

			Assert.True(rig.Holder.Select(rock));
			Assert.Same(rock, rig.Holder.CurrentObject);
			Assert.False(storage.Has(rock));
			Assert.True(rock.gameObject.activeSelf);
		}
	}
}
