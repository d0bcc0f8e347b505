/*
 * Builds food items on a SurvivalRig player and checks eating, cooking and smoking. Food sets
 * servings, calories, fluids and spoilage by reflection and can add Cooking or Smoking components
 * that need one hour. It then gives the item its owner and the meat type. The tests call
 * BurnManual and SmokeManual with hour amounts directly, without a fire.
 */
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class FoodTests : EngineTest
	{
		/// <summary>
		/// A food prefab: three servings of 300 calories and 30 fluids, and, when given, a cooking
		/// or smoking component that needs one game hour.
		/// </summary>
		private static InteractiveObject_FOOD Food(Player owner, bool cooking, bool smoking)
		{
			var gameObject = new GameObject("FOOD");
			gameObject.SetActive(false);
			var food = gameObject.AddComponent<InteractiveObject_FOOD>();
			SurvivalRig.Set(food, "_calories", 300);
			SurvivalRig.Set(food, "_hydration", 30);
			SurvivalRig.Set(food, "_servings", 3);
			SurvivalRig.Set(food, "_spoilable", true);
			if (cooking)
			{
				var component = gameObject.AddComponent<Cooking>();
				SurvivalRig.Set(component, "_food", food);
				SurvivalRig.Set(component, "_hasToBeCooked", true);
				SurvivalRig.Set(component, "_cookingHours", 1f);
				SurvivalRig.Set(food, "_cooking", component);
			}
			if (smoking)
			{
				var component = gameObject.AddComponent<Smoking>();
				SurvivalRig.Set(component, "_food", food);
				SurvivalRig.Set(component, "_smokingHours", 1f);
				SurvivalRig.Set(food, "_smoking", component);
			}
			gameObject.SetActive(true);
			food.CraftingType.InteractiveType = InteractiveType.FOOD_MEAT;
			food.SetOwner(owner);
			return food;
		}

		[Fact]
		public void RawFoodIsVomitedCookedFoodFeedsAndTheChefLearns()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Engine.DeltaTime = 1f;
			Engine.Run(1200);
			InteractiveObject_FOOD food = Food(player, true, false);

			food.Use();
			// Raw food: these are the expected calorie and fluid shares after the first serving,
			// written as fractions of 700.
			Assert.Equal(525f / 700f, player.Statistics.CaloriesPercent, 3);
			Assert.Equal(250f / 700f, player.Statistics.FluidsPercent, 3);

			food.Cooking.PlayerChefID = 0;
			// Half of the one cooking hour leaves the food raw; the second half cooks it. The
			// chef, set to player 0, ends with cooking skill 2.
			food.Cooking.BurnManual(0.5f);
			Assert.False(food.Cooking.IsCooked);
			food.Cooking.BurnManual(0.5f);
			Assert.True(food.Cooking.IsCooked);
			Assert.StartsWith("ITEM_DISPLAY_NAME_PREFIX_COOKED", food.GetDisplayName());
			Assert.Equal(2f, player.PlayerSkills.Save().GetField("cooking").GetValue<float>());

			food.Use();
			// Two of the three servings eaten leave one.
			Assert.Equal(625f / 700f, player.Statistics.CaloriesPercent, 3);
			Assert.Equal(260f / 700f, player.Statistics.FluidsPercent, 3);
			Assert.Equal(1, food.Servings);
		}

		[Fact]
		public void SmokingTakesItsHoursThenTheFoodNeverSpoils()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			InteractiveObject_FOOD food = Food(player, true, true);
			food.Cooking.BurnManual(1f);

			food.Smoking.SmokeManual(0.5f);
			Assert.False(food.Smoking.IsSmoked);
			// The two half hours add up to the one smoking hour. Once smoked, the food stops being
			// spoilable.
			food.Smoking.SmokeManual(0.5f);

			Assert.True(food.Smoking.IsSmoked);
			Assert.False(food.Spoilable);
			Assert.StartsWith("ITEM_DISPLAY_NAME_PREFIX_SMOKED", food.GetDisplayName());
		}
	}
}
