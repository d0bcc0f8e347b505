/*
 * Drives the farming code on a hand-built scene with a clock, a calendar and a farming manager
 * that knows one potato plant type, then plants, waters and runs frames to advance game time. One
 * test checks that a watered plant reaches its last growth stage within a game day and bears an
 * attached fruit. It also checks that the plant grows another fruit after that one is picked and
 * the plot is watered again. The other test saves a planted plot, destroys it, lets more than two
 * game days pass and checks that the reloaded plot holds a dead plant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prinelix.Crafting;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class FarmingTests : EngineTest
	{
		/// <summary>
		/// The game scene's clock and farming manager, with one plant (five growth stages) whose fruit
		/// takes 12 hours.
		/// </summary>
		private static InteractiveObject_FOOD ComposeScene()
		{
			var clock = new GameObject("Time");
			clock.AddComponent<GameTime>();
			clock.AddComponent<GameCalendar>();

			var plantPrefab = new GameObject("PotatoPlant");
			var plant = plantPrefab.AddComponent<Plant>();
			GameObject[] stages = Enumerable.Range(0, 5).Select(i => new GameObject("Stage" + i)).ToArray();
			foreach (GameObject stage in stages)
			{
				stage.transform.SetParent(plantPrefab.transform);
			}
			var dead = new GameObject("Dead");
			dead.transform.SetParent(plantPrefab.transform);
			var fruitPosition = new GameObject("Fruit");
			fruitPosition.transform.SetParent(plantPrefab.transform);
			Set(plant, "_plantStages", stages);
			Set(plant, "_deadStage", dead);
			Set(plant, "_fruitPosition", fruitPosition.transform);

			var fruitPrefab = new GameObject("Potato").AddComponent<InteractiveObject_FOOD>();

			var managerObject = new GameObject("FarmingManager");
			managerObject.SetActive(false);
			var manager = managerObject.AddComponent<FarmingManager>();
			Set(manager, "_pooledPlantsParent", new GameObject("Pool").transform);
			// The manager's plant table is given as two parallel lists, potato to its data.
			// OnAfterDeserialize is called by hand, as Unity would after loading them, while the
			// object is still inactive, so the manager wakes with the table in place.
			Set(manager, "_keys", new List<PlantType> { PlantType.Potato });
			Set(manager, "_values", new List<PlantData> { new PlantData { PlantPrefab = plant, HarvestedPrefab = fruitPrefab, HarvestTime = 12f } });
			((ISerializationCallbackReceiver)manager).OnAfterDeserialize();
			managerObject.SetActive(true);
			return fruitPrefab;
		}

		private static Plot Plot()
		{
			var go = new GameObject("Plot");
			go.SetActive(false);
			var plot = go.AddComponent<Plot>();
			Set(plot, "_plantPosition", new GameObject("PlantPosition").transform);
			// Farming_PLOT is fetched, not added, so it is expected on the object once Plot is. It
			// gets its plot reference before activation.
			Set(go.GetComponent<Farming_PLOT>(), "_plot", plot);
			go.SetActive(true);
			return plot;
		}

		private static Plantable Seed()
		{
			var go = new GameObject("PotatoSeed");
			// The seed's object is left inactive; it is only handed to Plot.
			go.SetActive(false);
			Set(go.AddComponent<Plantable>(), "_plantType", PlantType.Potato);
			return go.GetComponent<Plantable>();
		}

		[Fact]
		public void WateredPlantGrowsOverADayAndItsFruitIsHarvested()
		{
			InteractiveObject_FOOD fruitPrefab = ComposeScene();
			Plot plot = Plot();
			Engine.Frame();

			Assert.True(plot.Plant(Seed()));
			Assert.True(plot.WaterCrop(1));
			// A tenth of a game hour per frame, so 240 frames make 24 game hours.
			Engine.DeltaTime = GameTime.OneGameHour / 10f;
			Engine.Run(240);

			Assert.True(plot.Growing);
			Assert.Equal(0.25f, plot.GetNormalizedWater());
			Transform grown = plot.GetComponentInChildren<Plant>().transform;
			// Only the fifth of the five stages is showing after the day.
			Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => grown.GetChild(i).gameObject.activeSelf));
			// The one food object besides the prefab is the grown fruit.
			InteractiveObject_FOOD fruit = UnityEngine.Object.FindObjectsOfType<InteractiveObject_FOOD>().Single(food => food != fruitPrefab);
			Assert.True(fruit.IsAttached);

			// Picking the fruit starts the next one's 12 hours.
			fruit.Detach();
			Assert.True(plot.WaterCrop(1));
			Engine.Run(240);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<InteractiveObject_FOOD>(), food => food != fruitPrefab && food != fruit);
		}

		[Fact]
		public void CropLeftTwoDaysOnOneWaterIsLoadedDead()
		{
			ComposeScene();
			// The scene's particles, for the fruit that spoils with its plant.
			new GameObject("ParticleManager").AddComponent<ParticleManager>().PARTICLE_FOOD_SPOIL = new GameObject("FoodSpoil");
			Plot plot = Plot();
			Engine.Frame();
			Assert.True(plot.Plant(Seed()));
			var saved = plot.GetComponent<Farming_PLOT>().Save();
			UnityEngine.Object.Destroy(plot.gameObject);

			// More than a day passes while the plot is unloaded, with water for one.
			Engine.DeltaTime = GameTime.OneGameHour;
			// One game hour per frame, so 60 frames make 60 game hours while no plot exists.
			Engine.Run(60);
			LevelLoader.CurrentLoader = LevelLoader.Instance;
			Plot loaded = Plot();
			// The save is loaded into a newly built plot. One frame later that plot is expected to
			// have stopped growing and to show its dead stage.
			loaded.GetComponent<Farming_PLOT>().Load(saved);
			Engine.Frame();

			Assert.False(loaded.Growing);
			Assert.True(loaded.GetComponentInChildren<Plant>().transform.Find("Dead").gameObject.activeSelf);
		}
	}
}
