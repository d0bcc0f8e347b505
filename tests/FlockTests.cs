/*
 * Builds a flock controller with one three-bird seagull flock scheduled for 12:00 to 13:00, on top
 * of SurvivalRig's scene and player. It then runs one-second frames to check that the birds spawn
 * and fly in their hour, and that the flock migrates out and is hidden once the hour is over.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class FlockTests : EngineTest
	{
		[Fact]
		public void SeagullsFlyInTheirHourAndMigrateAwayAfterIt()
		{
			// A fixed random seed keeps the spawned birds the same on every run.
			Random.InitState(5);
			SurvivalRig.Scene();
			SurvivalRig.Compose();
			Engine.DeltaTime = 1f;

			// The flock controller of the game scene with one seagull flock from 12:00 to 13:00.
			var gull = new GameObject("Seagull");
			var child = gull.AddComponent<FlockChild>();
			SurvivalRig.Set(child, "_species", FlockSpecies.Seagull);
			var flock = new FlockData();
			SurvivalRig.Set(flock, "_species", FlockSpecies.Seagull);
			SurvivalRig.Set(flock, "_prefab", child);
			SurvivalRig.Set(flock, "_population", 3);
			SurvivalRig.Set(flock, "_percentage", 100);
			SurvivalRig.Set(flock, "_startTime", 12f);
			SurvivalRig.Set(flock, "_endTime", 13f);
			var audio = new GameObject("FlockAudio");
			audio.SetActive(false);
			var flockAudio = audio.AddComponent<FlockAudio>();
			SurvivalRig.Set(flockAudio, "_audioSource", audio.AddComponent<AudioSource>());

			var root = new GameObject("Flocks");
			// The controller's object stays inactive until the provider, area size, spawn buffer
			// and audio prefab are set.
			root.SetActive(false);
			root.transform.position = new Vector3(0f, 0f, 30f);
			var provider = root.AddComponent<SimpleFlockProvider>();
			SurvivalRig.Set(provider, "_flocks", new List<FlockData> { flock });
			var controller = root.AddComponent<FlockController>();
			SurvivalRig.Set(controller, "_flockProvider", provider);
			SurvivalRig.Set(controller, "_size", new Vector2(50f, 20f));
			SurvivalRig.Set(controller, "_spawnBuffer", new Vector2(20f, 0f));
			controller._flockAudioPrefab = flockAudio;
			root.SetActive(true);

			// Three seconds in, all three birds of the flock exist and are flying.
			Engine.Run(3);
			FlockData seagulls = controller.AvailableFlocks[FlockSpecies.Seagull];
			Assert.True(seagulls.Container.activeSelf);
			Assert.Equal(3, seagulls.Children.Count);
			Assert.All(seagulls.Children, bird => Assert.Equal(FlockChildState.Flying, bird.CurrentState));

			// After 13:00 (100 s) the flock heads out of bounds and is hidden once it is there.
			Engine.Run(100);
			Assert.True(seagulls.Migrating);
			Engine.Run(60);
			Assert.False(seagulls.Container.activeSelf);
			Assert.False(seagulls.Active);
		}
	}
}
