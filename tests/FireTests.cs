using System;
using System.Reflection;
using Prinelix.Crafting;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class FireTests : EngineTest
	{
		/// <summary>
		/// Sets a serialized field that a prefab would hold.
		/// </summary>
		private static void Set(object target, string name, object value)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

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
			Engine.DeltaTime = GameTime.OneGameHour / 10f;
			Engine.Run(25);

			Assert.True(fire.IsBurning);
			Assert.InRange(fire.FuelHours, 9.4f, 9.6f);
			Assert.True(meat.Cooking.IsCooked);
		}
	}
}
