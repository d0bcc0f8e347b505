using Prinelix.Serialization;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class WildlifeTests : EngineTest
	{
		/// <summary>
		/// A land animal as its prefab holds it: body, movement collider, the state machine and the
		/// interactive object that takes the damage, with a carcass to leave behind.
		/// </summary>
		private static T Animal<T, TObject>(Vector3 position, Vector3 facing, string animalField, string carcassField) where T : LandAnimal where TObject : InteractiveObject
		{
			Random.InitState(7);
			var root = new GameObject(typeof(T).Name);
			root.SetActive(false);
			root.transform.position = position;
			root.transform.rotation = Quaternion.LookRotation(facing);
			var animal = root.AddComponent<T>();
			SurvivalRig.Set(animal, "_rigidbody", root.AddComponent<Rigidbody>());
			SurvivalRig.Set(animal, "_movementCollider", root.AddComponent<BoxCollider>());
			// The carcass prefab lies out of the way; clones take the animal's place.
			var carcass = new GameObject("Carcass");
			carcass.transform.position = Vector3.down * 100f;
			var interactive = root.AddComponent<TObject>();
			interactive.HealthPoints = 100f;
			SurvivalRig.Set(interactive, animalField, animal);
			SurvivalRig.Set(interactive, carcassField, carcass.AddComponent<InteractiveObject_RAGDOLL>());
			root.SetActive(true);
			return animal;
		}

		[Fact]
		public void HogChasesANearPlayerBitesAndLeavesACarcassAndExperienceWhenKilled()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Hog hog = Animal<Hog, InteractiveObject_HOG>(new Vector3(0f, 0f, 6f), -Vector3.forward, "_hog", "_ragdollPrefab");
			Engine.Run(3);
			Assert.Equal(LandAnimalState.Chase, hog.CurrentState);

			// Within reach, it bites once its 1.5 s cooldown is over.
			hog.transform.position = new Vector3(0f, 0f, 2f);
			Engine.Run(120);
			// A healthy player regenerates a little since the bite.
			Assert.InRange(player.Statistics.HealthPercent * Statistics.HEALTH_POINTS_MAXIMUM, 700f - 75f, 701f - 75f);

			var spear = new GameObject("Spear").AddComponent<InteractiveObject>();
			spear.SetOwner(player);
			hog.GetComponent<InteractiveObject_HOG>().Damage(100f, spear);
			Engine.Frame();
			Assert.True(hog == null);
			Assert.Contains(Object.FindObjectsOfType<InteractiveObject_RAGDOLL>(), carcass => carcass.transform.position == new Vector3(0f, 0f, 2f));
			// A hit (1) and a kill (20) make hunting level 1.
			Assert.Equal(1f / 7f, player.PlayerSkills.HuntingDisplayedPercent);
		}

		[Fact]
		public void FleeingBoarChargesAPlayerWhoClosesInAndBitesOnceButNeverOnPassiveWildlife()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			Options.CustomSettings.Wildlife = GameWildlife.PASSIVE;
			Boar passive = Animal<Boar, InteractiveObject_BOAR>(new Vector3(0f, 0f, 2f), -Vector3.forward, "_boar", "_ragdoll");
			Options.CustomSettings.Wildlife = GameWildlife.NORMAL;
			Engine.Run(360);
			Assert.Equal(1f, player.Statistics.HealthPercent);
			Object.Destroy(passive.gameObject);

			Boar boar = Animal<Boar, InteractiveObject_BOAR>(new Vector3(0f, 0f, 2f), -Vector3.forward, "_boar", "_ragdoll");
			Engine.Run(60);
			Assert.Equal(LandAnimalState.Flee, boar.CurrentState);

			// The bite waits for its 5 s cooldown, then the boar flees again.
			Engine.Run(300);
			Assert.Contains(StatusEffect.BLEEDING, player.Statistics.PlayerEffects);
			Assert.True(player.Statistics.HealthPercent * Statistics.HEALTH_POINTS_MAXIMUM <= 700f - 75f);
			Assert.Equal(LandAnimalState.Flee, boar.CurrentState);
		}

		[Fact]
		public void SpawnerLoadedWithoutItsSavedAnimalSpawnsOneAgainAfterItsRespawnHours()
		{
			SurvivalRig.Scene();
			SurvivalRig.Compose();
			Engine.DeltaTime = 1f;
			Hog prefab = Animal<Hog, InteractiveObject_HOG>(Vector3.down * 100f, Vector3.forward, "_hog", "_ragdollPrefab");
			// Spawners lie 30 units from the player, beyond the 20 they keep clear of, and respawn after more than one empty hour.
			LandAnimalSpawner Spawner()
			{
				var spawner = new GameObject("Spawner").AddComponent<LandAnimalSpawner>();
				spawner.transform.position = new Vector3(30f, 0f, 0f);
				SurvivalRig.Set(spawner, "_landCreature", prefab.gameObject);
				SurvivalRig.Set(spawner, "_canRespawn", true);
				SurvivalRig.Set(spawner, "_respawnHours", 1);
				return spawner;
			}
			LandAnimalSpawner first = Spawner();
			Engine.Frame();
			var saved = new Serialization.Json.JObject(first.Save().ToString());
			Assert.True(saved.GetField("ActiveAnimal") != null);

			// Loaded again, the spawner finds no saved hog: it lies in none of the loading zones.
			Object.Destroy(first.gameObject);
			LevelLoader.CurrentLoader = LevelLoader.Instance;
			LevelLoader.CurrentLoader.IsLoading = true;
			LandAnimalSpawner loaded = Spawner();
			loaded.Load(saved);
			Engine.Frame();
			foreach (var action in LevelLoader.CurrentLoader.DeferredLoading)
				action.ExecuteDeferredAction();
			LevelLoader.CurrentLoader.IsLoading = false;
			int hogs = Object.FindObjectsOfType<Hog>().Length;

			// Two empty game hours (100 s each) later it spawns a hog again.
			Engine.Run(301);
			Assert.Equal(hogs + 1, Object.FindObjectsOfType<Hog>().Length);
		}
	}
}
