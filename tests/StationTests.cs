/*
 * Builds a campfire on a structure in the constructor, which xUnit runs again for each test. Each
 * test then snaps pieces onto the fire and advances game time in tenths of an hour. Piece creates
 * an inactive component with empty connector and collider arrays, lets the caller set its fields,
 * and then activates it. Placed also gives it a connector owned by the fire and calls Place.
 * HeldMeat puts cooking food, and optionally smoking food, into the player's hands for the
 * InteractWithObject calls.
 */
using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// The pieces placed on a campfire's structure (smoker, spit, fuel still) working with the lit
	/// fire over game hours; the fire is composed as in <see cref="FireTests"/>.
	/// </summary>
	public class StationTests : EngineTest
	{
		private readonly HandsRig _rig;
		private readonly Construction_CAMPFIRE _fire;

		public StationTests()
		{
			var clock = new GameObject("Time");
			clock.AddComponent<GameTime>();
			clock.AddComponent<GameCalendar>();
			_rig = HandsRig.Create();
			// Out of the fire's range for cooking experience (the rig's skills are not composed).
			_rig.Player.transform.position = new Vector3(0f, 0f, 20f);

			var go = new GameObject("Campfire");
			// Kept inactive until the model, light, particles, sticks and attach point are set, so
			// the fire's activation finds them.
			go.SetActive(false);
			_fire = go.AddComponent<Construction_CAMPFIRE>();
			HandsRig.Set(_fire, "_attachmentModel", new GameObject("Spit"));
			HandsRig.Set(_fire, "_light", new GameObject("Light"));
			HandsRig.Set(_fire, "_particles", new[] { new GameObject("Flames").AddComponent<ParticleSystem>() });
			HandsRig.Set(_fire, "_sticksTransforms", new[] { new GameObject("Sticks").transform });
			HandsRig.Set(_fire, "_attachedPosition", new GameObject("Attach").transform);
			go.SetActive(true);
			var structure = new GameObject("Structure").AddComponent<Construction_STRUCTURE>();
			_fire.Structure = structure;
			// Linked both ways: the fire knows its structure, and the structure lists the fire.
			structure.AddConstruction(_fire);
			Engine.Frame();
		}

		/// <summary>A piece snapped onto the fire's structure; <paramref name="prefab"/> sets its fields.</summary>
		private static T Piece<T>(System.Action<T> prefab) where T : Constructing
		{
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			T piece = go.AddComponent<T>();
			// Connectors and colliders start empty; prefab runs next and may set further fields
			// before activation.
			HandsRig.Set(piece, "_myConnectors", new Connector[0]);
			HandsRig.Set(piece, "_colliders", new Collider[0]);
			prefab(piece);
			go.SetActive(true);
			return piece;
		}

		private T Placed<T>(System.Action<T> prefab) where T : Constructing
		{
			T piece = Piece(prefab);
			var connector = new GameObject("Connector").AddComponent<Connector>();
			// The connector belongs to the fire, so the placed piece stands on the fire.
			connector.Constructing = _fire;
			piece.SnappedConnector = connector;
			piece.Place();
			return piece;
		}

		// The fuel still's boiler prefab: its collector and its events.
		private static void BoilerParts(Constructing_FUEL_STILL_BOILER boiler)
		{
			var collector = new GameObject("Collector").AddComponent<Constructing_FUEL_STILL_COLLECTOR>();
			collector.Damaged = new DamageUnityEvent();
			// The collector is parented under the boiler, which lets the test find it with
			// GetComponentInChildren.
			collector.transform.SetParent(boiler.transform);
			HandsRig.Set(boiler, "_collector", collector);
			boiler.StartedBoiling = new UnityEngine.Events.UnityEvent();
			boiler.StoppedBoiling = new UnityEngine.Events.UnityEvent();
			boiler.Boiled = new FloatUnityEvent();
			boiler.Refilled = new UnityEngine.Events.UnityEvent();
		}

		private InteractiveObject_FOOD HeldMeat(float cookingHours, float smokingHours = 0f)
		{
			var go = new GameObject("Meat");
			go.SetActive(false);
			var food = go.AddComponent<InteractiveObject_FOOD>();
			food.CraftingType.InteractiveType = InteractiveType.FOOD_MEAT;
			var cooking = go.AddComponent<Cooking>();
			HandsRig.Set(cooking, "_food", food);
			HandsRig.Set(cooking, "_hasToBeCooked", true);
			HandsRig.Set(cooking, "_cookingHours", cookingHours);
			HandsRig.Set(food, "_cooking", cooking);
			HandsRig.Set(food, "_attachingAnchor", new StaticAttachingAnchor(Vector3.zero, Quaternion.identity));
			// Smoking is added only when hours are given, so HeldMeat(1f) gives food that only
			// cooks.
			if (smokingHours > 0f)
			{
				var smoking = go.AddComponent<Smoking>();
				HandsRig.Set(smoking, "_food", food);
				HandsRig.Set(smoking, "_smokingHours", smokingHours);
				HandsRig.Set(food, "_smoking", smoking);
			}
			go.SetActive(true);
			// The food must really be held, because the pieces take it from the player's hands.
			Assert.True(_rig.Holder.Pickup(food));
			return food;
		}

		private void Hours(float hours)
		{
			// Each frame is a tenth of a game hour, so Hours(2.5f) runs 25 frames.
			Engine.DeltaTime = GameTime.OneGameHour / 10f;
			Engine.Run(Mathf.RoundToInt(hours * 10f));
		}

		[Fact]
		public void SmokerSmokesAndCooksAttachedFoodWhileTheFireBurns()
		{
			var smoker = Placed<Constructing_SMOKER>(s =>
			{
				var point = new SmokableAttachingPosition();
				HandsRig.Set(point, "_attachingPosition", new GameObject("Hook").transform);
				HandsRig.Set(s, "_attachingPositions", new List<SmokableAttachingPosition> { point });
			});
			InteractiveObject_FOOD meat = HeldMeat(1f, 2f);

			// The meat fills the smoker's single hook, so the smoker then reports it cannot
			// interact.
			Assert.True(smoker.InteractWithObject(_rig.Player, meat));
			Assert.False(smoker.CanInteract);
			_fire.Ignite();
			// The meat is hung before the fire is lit; 2.5 hours covers its 1 hour of cooking and
			// 2 hours of smoking.
			Hours(2.5f);

			Assert.True(meat.Cooking.IsCooked);
			Assert.True(meat.Smoking.IsSmoked);
		}

		[Fact]
		public void SpitCooksItsOneFoodOverTheLitFire()
		{
			var spit = Placed<Constructing_SPIT>(s => HandsRig.Set(s, "_attachedPosition", new GameObject("Skewer").transform));
			InteractiveObject_FOOD meat = HeldMeat(1f);

			_fire.Ignite();
			// The fire is lit before attaching, and the spit reports cooking as soon as the food
			// is on it.
			Assert.True(spit.InteractWithObject(_rig.Player, meat));
			Assert.True(spit.IsCooking);
			Hours(1.5f);

			Assert.True(meat.Cooking.IsCooked);
			// A second meat is refused while the spit holds its one food.
			Assert.False(spit.InteractWithObject(_rig.Player, HeldMeat(1f)));
		}

		[Fact]
		public void FuelStillBoilsAMashIntoOneFuelEveryTwoHoursUpToFive()
		{
			var boiler = Placed<Constructing_FUEL_STILL_BOILER>(BoilerParts);
			var collector = boiler.GetComponentInChildren<Constructing_FUEL_STILL_COLLECTOR>();
			// The prefab hands each boiled unit on to its collector.
			boiler.Boiled.AddListener(collector.Refill);
			// The collector starts at 3, and the listener added just above passes each boiled unit
			// to Refill.
			collector.Refill(3f);
			for (int i = 0; i < 4; i++)
			{
				var potato = HandsRig.Item<InteractiveObject_FOOD>(InteractiveType.FOOD_POTATO);
				Assert.True(_rig.Holder.Pickup(potato));
				Assert.True(boiler.InteractWithObject(_rig.Player, potato));
			}

			_fire.Ignite();
			Hours(2.5f);
			// Four potatoes and 2.5 hours give one unit, so the collector goes from 3 to 4. After
			// 8.5 hours in all it holds 5, and the boiler's attribute value reads 0.
			Assert.Equal(4f, collector.Fuel);
			Hours(6f);

			Assert.Equal(5f, collector.Fuel);
			Assert.Equal(0f, ((IHaveAttribute)boiler).GetValue());
		}

		[Fact]
		public void FuelStillLoadedWithoutItsFireIsStillSaved()
		{
			JObject saved = SavingUtilities.Save(Placed<Constructing_FUEL_STILL_BOILER>(BoilerParts));
			// The structure is kept so the reloaded boiler can be put back on it after the fire is
			// gone.
			Construction_STRUCTURE structure = _fire.Structure;
			// The campfire it stood on is gone by the time the still is loaded again.
			Object.Destroy(_fire.gameObject);
			// Object.Destroy takes effect at the end of the frame, so a frame runs before loading.
			Engine.Frame();

			var loaded = Piece<Constructing_FUEL_STILL_BOILER>(BoilerParts);
			loaded.Structure = structure;
			LevelLoader.CurrentLoader = new Intro.SimpleLoader();
			loaded.Load(saved);
			// Load leaves work queued on the current loader's DeferredLoading, and those actions
			// are run by hand here.
			foreach (System.Action action in LevelLoader.CurrentLoader.DeferredLoading)
			{
				action.ExecuteDeferredAction();
			}

			// Its data, the collector's included, is saved again.
			Assert.NotNull(SavingUtilities.Save(loaded)?.GetField("Collector"));
		}
	}
}
