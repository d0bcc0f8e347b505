/*
 * Builds a campfire and a piece of meat that needs two cooking hours, setting their serialized
 * references while their objects are inactive. It then lights the fire with the meat on it and
 * runs game time. The test checks that the fire still burns, has used fuel within a narrow range,
 * and has cooked the meat.
 */
using System;
using System.Reflection;
using Prinelix.Crafting;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class FireTests : EngineTest
	{
		private static Construction_CAMPFIRE Campfire()
		{
			var go = new GameObject("Campfire");
			go.SetActive(false);
			var fire = go.AddComponent<Construction_CAMPFIRE>();
			Set(fire, "_attachmentModel", new GameObject("Spit"));
			Set(fire, "_light", new GameObject("Light"));
			Set(fire, "_particles", new[] { new GameObject("Flames").AddComponent<ParticleSystem>() });
			Set(fire, "_sticksTransforms", new[] { new GameObject("Sticks").transform });
			Set(fire, "_attachedPosition", new GameObject("Attach").transform);
			go.SetActive(true);
			return fire;
		}

		private static InteractiveObject_FOOD Meat(float cookingHours)
		{
			var go = new GameObject("Meat");
			go.SetActive(false);
			var food = go.AddComponent<InteractiveObject_FOOD>();
			var cooking = go.AddComponent<Cooking>();
			Set(cooking, "_food", food);
			Set(cooking, "_hasToBeCooked", true);
			Set(cooking, "_cookingHours", cookingHours);
			Set(food, "_cooking", cooking);
			go.SetActive(true);
			return food;
		}

		[Fact]
		public void LitCampfireBurnsFuelPerGameHourAndCooksFood()
		{
			var clock = new GameObject("Time");
			clock.AddComponent<GameTime>();
			clock.AddComponent<GameCalendar>();
			Construction_CAMPFIRE fire = Campfire();
			InteractiveObject_FOOD meat = Meat(2f);
			Engine.Frame();

			fire.AddCookable(meat.Cooking);
			fire.Ignite();
			// 25 frames of a tenth of a game hour each make 2.5 game hours, more than the meat's
			// two cooking hours; the fuel range is checked after that time.
			Engine.DeltaTime = GameTime.OneGameHour / 10f;
			Engine.Run(25);

			Assert.True(fire.IsBurning);
			Assert.InRange(fire.FuelHours, 9.4f, 9.6f);
			Assert.True(meat.Cooking.IsCooked);
		}
	}
}
