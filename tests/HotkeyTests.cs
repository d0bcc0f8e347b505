/*
 * Drives the player's hotkey controller end to end. Compose builds the keyboard hotkey bar and the
 * closed inventory radial menu on a canvas, registers the menu with the player UI, and attaches a
 * HotkeyController that is given the player last. Tests press buttons through ReInput.StandIn with
 * Press and read results back from the bar's element views with IconShown. Setting
 * Engine.DeltaTime to 0.3 s before pressing turns frame counts into hold times.
 */
using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Prinelix.Tests
{
	public class HotkeyTests : EngineTest
	{
		private static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			// Passing false keeps the child's local position, rotation and scale rather than its
			// world pose.
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		/// <summary>
		/// What the player UI prefab holds for the hotkeys: a keyboard hotkey bar on the canvas (one
		/// element per slot, each with its number, lock and item icon) and the inventory radial menu
		/// (closed) with its view; then the player's hotkey controller is joined to them.
		/// </summary>
		private static HotkeyController Compose(HandsRig rig)
		{
			var canvas = new GameObject("Canvas").AddComponent<Canvas>();
			var barObject = Child(canvas.gameObject, "HotkeyBar");
			// While the object is inactive, the view's Awake and OnEnable wait until it is
			// activated, so they see only filled fields.
			barObject.SetActive(false);
			var bar = barObject.AddComponent<UHotkeyView>();
			var container = Child(barObject, "Container");
			HandsRig.Set(bar, "_container", container);
			HandsRig.Set(bar, "_canvasGroup", container.AddComponent<CanvasGroup>());
			HandsRig.Set(bar, "_hotkeyElementContainer", Child(container, "Elements"));
			// The element is built at the scene root, not under the bar, so IconShown's child
			// search under the bar never counts it as a slot.
			var element = new GameObject("HotkeyElement").AddComponent<HotkeyElementView>();
			HandsRig.Set(element, "_numberLabel", Child(element.gameObject, "Number").AddComponent<TMPLabelViewAdapter>());
			HandsRig.Set(element, "_lockedIcon", Child(element.gameObject, "Locked").AddComponent<UImageViewAdapter>());
			HandsRig.Set(element, "_icon", Child(element.gameObject, "Icon").AddComponent<UImageViewAdapter>());
			HandsRig.Set(bar, "_hotkeyElementPrefab", element);
			var layout = ScriptableObject.CreateInstance<KeyboardHotkeyLayout>();
			HandsRig.Set(layout, "_elements", 10);
			HandsRig.Set(bar, "_layout", layout);
			barObject.SetActive(true);

			var menuObject = new GameObject("InventoryRadialMenu");
			// Kept inactive until the presenter's _view is set, for the same reason as the bar.
			menuObject.SetActive(false);
			var menuView = menuObject.AddComponent<UInventoryRadialMenuViewAdapter>();
			HandsRig.Set(menuView, "_menuGameObject", Child(menuObject, "Menu"));
			var menu = menuObject.AddComponent<InventoryRadialMenuPresenter>();
			HandsRig.Set(menu, "_view", menuView);

			HandsRig.Set(rig.Player.PlayerUI, "_canvas", canvas);
			// The radial menu presenter is the only controller view the player UI gets here.
			HandsRig.Set(rig.Player.PlayerUI, "_controllerViews", new List<UiThing> { new UiThing { Controller = menu } });
			var hotkeys = rig.Player.gameObject.AddComponent<HotkeyController>();
			HandsRig.Set(rig.Player, "_hotkeys", hotkeys);
			// The controller is stored on the player before SetPlayer, so anything reaching it
			// through the player during that call finds it.
			hotkeys.SetPlayer(rig.Player);
			return hotkeys;
		}

		/// <summary>The toolbelt the player crafts: it unlocks the first hotkey level.</summary>
		private static void CraftToolbelt()
		{
			var belt = new GameObject("Toolbelt");
			// Inactive until the level and the _crafted event exist; invoking Crafted then unlocks
			// level 1, which the test sees as slot 0 unlocked and slot 1 still locked.
			belt.SetActive(false);
			var unlocker = belt.AddComponent<QuickAccessSlotUnlocker>();
			HandsRig.Set(unlocker, "_toolbeltLevel", 1);
			HandsRig.Set(unlocker, "_crafted", new UnityEvent());
			belt.SetActive(true);
			unlocker.Crafted.Invoke();
		}

		/// <summary>
		/// Holds the button for the frames given, then lets go. With frames of 0.3 s, five frames
		/// reach the one-second repeat delay once: a long press.
		/// </summary>
		private static void Press(int action, int frames)
		{
			Rewired.ReInput.StandIn.SetButton(0, action, true);
			Engine.Run(frames);
			Rewired.ReInput.StandIn.SetButton(0, action, false);
			// One more frame after release, so the release is read before the caller asserts.
			Engine.Frame();
		}

		private static bool IconShown(HotkeyController hotkeys, int slot, string icon)
		{
			var view = hotkeys.Player.PlayerUI.Canvas.GetComponentInChildren<UHotkeyView>();
			// The true flag includes inactive elements, so slot indexes do not shift when an
			// element is hidden.
			var element = view.GetComponentsInChildren<HotkeyElementView>(true)[slot];
			// The image adapter is read by its private field name, so "_icon" and "_lockedIcon"
			// must match the element view's fields.
			return HandsRig.Get<UImageViewAdapter>(element, icon).Enabled;
		}

		[Fact]
		public void HeldItemIsBoundByALongPressAndTakenBackInHandByAShortOne()
		{
			HandsRig rig = HandsRig.Create();
			HotkeyController hotkeys = Compose(rig);
			var rock = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK);
			var stick = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK);
			// The stick is picked up first, so the rock ends up in hand.
			rig.Holder.Pickup(stick);
			rig.Holder.Pickup(rock);
			Engine.DeltaTime = 0.3f;

			// Locked slots take nothing.
			Press(RewiredAction.Hotkey_1, 5);
			Assert.True(IconShown(hotkeys, 0, "_lockedIcon"));
			Assert.False(IconShown(hotkeys, 0, "_icon"));

			CraftToolbelt();
			Assert.False(IconShown(hotkeys, 0, "_lockedIcon"));
			Assert.True(IconShown(hotkeys, 1, "_lockedIcon"));
			Press(RewiredAction.Hotkey_1, 5);
			// With the slot unlocked, the long press binds the rock held in hand and leaves it
			// there.
			Assert.True(IconShown(hotkeys, 0, "_icon"));
			Assert.Same(rock, rig.Holder.CurrentObject);

			rig.Holder.Select(stick);
			// A single 0.3 s frame stays below the repeat delay, so this is a short press: the
			// bound rock returns to hand and the stick goes to storage.
			Press(RewiredAction.Hotkey_1, 1);
			Assert.Same(rock, rig.Holder.CurrentObject);
			Assert.True(rig.Storage.Has(stick));
		}

		[Fact]
		public void SavedLevelAndBindingComeBackWithTheCarriedItem()
		{
			HandsRig rig = HandsRig.Create();
			HotkeyController hotkeys = Compose(rig);
			var rock = HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK);
			rig.Holder.Pickup(rock);
			Engine.DeltaTime = 0.3f;
			CraftToolbelt();
			Press(RewiredAction.Hotkey_1, 5);
			string saved = hotkeys.Save().ToString();

			// Unity destroys components at the end of the frame, so the next frame runs before the
			// new controller is added.
			Object.Destroy(hotkeys);
			Engine.Frame();
			hotkeys = rig.Player.gameObject.AddComponent<HotkeyController>();
			hotkeys.SetPlayer(rig.Player);
			hotkeys.Load(new Prinelix.Serialization.Json.JObject(saved));
			// One frame lets the bar redraw from the loaded level and binding before the icons are
			// checked.
			Engine.Frame();

			Assert.False(IconShown(hotkeys, 0, "_lockedIcon"));
			Assert.True(IconShown(hotkeys, 0, "_icon"));
			Assert.True(IconShown(hotkeys, 1, "_lockedIcon"));
		}
	}
}
