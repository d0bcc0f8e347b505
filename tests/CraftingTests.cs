/*
 * Builds the player's crafting UI around a HandsRig player and checks the path from the crafting
 * key to a crafted item. Tapping the key opens the menu with the recipes the carried items allow,
 * and a locked recipe's button does nothing. An unlocked recipe's button consumes its materials,
 * puts the result in the hand, closes the menu and pays experience. ComposeMenu sets every
 * serialized reference by reflection and hands the player to each component before the canvas is
 * activated, so the components wake with complete references. The test then drives the game only
 * through engine frames and button clicks.
 */
using System.Linq;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.UI;
using Prinelix.UI.Crafting;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class CraftingTests : EngineTest
	{
		/// <summary>
		/// Adds the adapter to the same GameObject that carries the new ScrollRect, so both
		/// components share one object.
		/// </summary>
		private static UScrollviewViewAdapter Scrollview(GameObject parent, string name)
		{
			var scrollview = Child<ScrollRect>(parent, name);
			return scrollview.gameObject.AddComponent<UScrollviewViewAdapter>();
		}

		/// <summary>
		/// What the player UI's canvas holds for crafting: the quick crafter with its radial menu
		/// (closed), whose tapped key opens the crafting menu, and the menu's view: category buttons
		/// and labels, and the subcategory and combination button prefabs (a combination with its
		/// material entry prefab) with their containers. The UI hands its player to them.
		/// </summary>
		private static TMPCrafterMenuViewAdapter ComposeMenu(HandsRig rig)
		{
			var canvas = Child(null, "Canvas", false);
			canvas.AddComponent<Canvas>();
			var quick = Child(canvas, "QuickCrafter");
			var radialView = quick.AddComponent<UQuickCrafterRadialMenuViewAdapter>();
			Set(radialView, "_titleLabel", Label(quick, "Title"));
			Set(radialView, "_descriptionLabel", Label(quick, "Description"));
			Set(radialView, "_detailsCanvasGroup", Child<UCanvasGroupViewAdapter>(quick, "Details"));
			// The radial presenter gets its view and the quick crafter presenter gets the radial
			// presenter; the crafter menu presenter below is pointed at that quick crafter
			// presenter.
			var radial = quick.AddComponent<QuickCrafterRadialMenuPresenter>();
			Set(radial, "_view", radialView);
			Set(quick.AddComponent<QuickCrafterMenuPresenter>(), "_radialPresenter", radial);

			var menu = Child(canvas, "CrafterMenu");
			var view = menu.AddComponent<TMPCrafterMenuViewAdapter>();
			Set(view, "_crafterPanel", Child(menu, "Panel", false));
			// Each of the three canvas group fields gets its own child, named after the field.
			foreach (string group in new[] { "_canvasGroup", "_categoryCanvasGroup", "_combinationsCanvasGroup" })
				Set(view, group, Child<UCanvasGroupViewAdapter>(menu, group));
			Set(view, "_scrollview", Scrollview(menu, "Combinations"));
			Set(view, "_subcategoriesScrollview", Scrollview(menu, "Subcategories"));
			Set(view, "_categoryLabel", Label(menu, "Category"));
			Set(view, "_infoContainer", new GameObjectViewAdapter());
			Set(view, "_infoLabel", Label(menu, "Info"));
			Set(view, "_nextCategoryButton", Button(menu, "Next"));
			Set(view, "_previousCategoryButton", Button(menu, "Previous"));
			// The button templates the view is given are kept under one holder, separate from the
			// containers they are paired with.
			var prefabs = Child(menu, "Prefabs", false);
			var subcategory = Child<TMPCraftingSubcategoryButtonViewAdapter>(prefabs, "SubcategoryButton");
			subcategory.Image = Child<UImageViewAdapter>(subcategory.gameObject, "Image");
			Set(view, "_subcategoryButtonPrefab", subcategory);
			Set(view, "_subcategoriesContainer", Child(menu, "SubcategoryButtons").transform);

			var material = Child<UCombinationMaterialViewAdapter>(prefabs, "Material");
			Set(material, "_quantityLabel", Label(material.gameObject, "Quantity"));
			Set(material, "_icon", Child<UImageViewAdapter>(material.gameObject, "Icon"));
			Set(material, "_selectable", Child<Selectable>(material.gameObject, "Selectable").gameObject.AddComponent<USelectableViewAdapter>());
			Set(material.gameObject.AddComponent<CombinationMaterialPresenter>(), "_view", material);
			var combination = Child<UCombinationButtonViewAdapter>(prefabs, "CombinationButton");
			var parts = combination.gameObject;
			Set(combination, "_nameLabel", Label(parts, "Name"));
			Set(combination, "_icon", Child<UImageViewAdapter>(parts, "Icon"));
			Set(combination, "_lockedIcon", Child<UImageViewAdapter>(parts, "Locked"));
			Set(combination, "_canvasGroup", parts.AddComponent<UCanvasGroupViewAdapter>());
			Set(combination, "_button", Child<UButtonViewAdapter>(parts, "Button"));
			// The combination button receives the material template as its presenter component,
			// not its view adapter, so that presenter must already be added here.
			Set(combination, "_materialPrefab", material.GetComponent<CombinationMaterialPresenter>());
			Set(combination, "_materialsContainer", Child(parts, "Materials"));
			Set(combination, "_craftsmanshipLevelGroup", Child(parts, "Level"));
			Set(combination, "_craftsmanshipLevelLabel", Label(parts, "LevelLabel"));
			Set(parts.AddComponent<CombinationButtonPresenter>(), "_view", combination);
			// As with the materials, the view holds the combination template as a presenter
			// component.
			Set(view, "_combinationButtonPrefab", parts.GetComponent<CombinationButtonPresenter>());
			Set(view, "_combinationsContainer", Child(menu, "CombinationButtons").transform);

			var presenter = menu.AddComponent<CrafterMenuPresenter>();
			Set(presenter, "_view", view);
			Set(presenter, "_quickCrafter", quick.GetComponent<QuickCrafterMenuPresenter>());
			Set(presenter, "_tooltipPresenter", Child<CraftingMaterialTooltipPresenter>(menu, "Tooltip"));
			// Every MonoBehaviour under the canvas that implements INeedPlayerComponent gets the
			// rig's player, inactive ones included because of the true argument. This happens
			// before the canvas is activated below.
			foreach (var component in canvas.GetComponentsInChildren<MonoBehaviour>(true))
				(component as INeedPlayerComponent)?.SetPlayer(rig.Player);
			canvas.SetActive(true);
			return view;
		}

		[Fact]
		public void RecipeListedByTheTappedMenuIsCraftedIntoTheHand()
		{
			Example.Scenes.BuildCommon();
			HandsRig rig = HandsRig.Create();
			var view = ComposeMenu(rig);
			// One frame runs so the newly activated UI is started before any items are added.
			Engine.Frame();
			// Two sticks and one rock. The storage is expected empty after the axe is crafted, so
			// the axe uses all three.
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK));
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_STICK));
			rig.Storage.Push(HandsRig.Item<InteractiveObject>(InteractiveType.CRAFTING_ROCK));
			float experience = 0f;
			// Sums the CustomExp of every ExperienceEvent raised while this listener is attached.
			EventManager.EventDelegate<ExperienceEvent> listener = e => experience += e.CustomExp;
			EventManager.AddListener(listener);

			// A tap is the button held for one frame and released on the next. The menu is
			// expected visible only after the release frame.
			Rewired.ReInput.StandIn.SetButton(0, RewiredAction.Crafting_Menu, true);
			Engine.Frame();
			Rewired.ReInput.StandIn.SetButton(0, RewiredAction.Crafting_Menu, false);
			Engine.Frame();
			Assert.True(view.Visible);
			Assert.Equal(new[] { "Crude Axe", "Crude Spear" }, view.CombinationButtons.Select(button => button.Combination.Name));

			// The spear needs craftsmanship 1: its button does nothing.
			var buttons = view.CombinationButtons.ToArray();
			buttons[1].GetComponentInChildren<Button>().onClick.Invoke();
			// Still three items: the locked spear's click consumed nothing.
			Assert.Equal(3, rig.Storage.Storage.Count);
			buttons[0].GetComponentInChildren<Button>().onClick.Invoke();
			// One frame runs after the axe click, then the listener is removed, so the experience
			// sum covers exactly the craft.
			Engine.Frame();
			EventManager.RemoveListener(listener);

			Assert.False(view.Visible);
			Assert.Empty(rig.Storage.Storage);
			Assert.IsType<ConstructionObject>(rig.Holder.CurrentObject);
			Assert.Equal(1, buttons[0].Combination.CraftedCount);
			// 10 experience in total from the single craft.
			Assert.Equal(10f, experience);
		}
	}
}
