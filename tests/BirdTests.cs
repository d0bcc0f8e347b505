/*
 * Covers a seagull in two ways: shot by an arrow owned by a player, and caught by a bird trap
 * while a flock is running. Both build the bird as its prefab holds it: inactive while its fields
 * are set through SurvivalRig.Set, plus a world object whose save container receives the dead
 * bird. The first test checks death, reparenting, flock state and hunting skill. The second runs
 * game time at one second per frame, so the trap's closed interval, a gull landing and the
 * hand-over to the player's storage happen in that order.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	public class BirdTests : EngineTest
	{
		/// <summary>The world object that keeps what is saved loose in the world.</summary>
		private static StrandedWorld World()
		{
			// The save container is the parent the shooting test expects a killed bird to move
			// under.
			var world = new GameObject("World").AddComponent<StrandedWorld>();
			world.SaveDynamicContainer = new GameObject("SaveDynamicContainer").transform;
			return world;
		}

		/// <summary>A seagull as its prefab holds it: flocking, the interactive bird and its pick-up collider.</summary>
		private static Interactive_BIRD Gull()
		{
			var root = new GameObject("Seagull");
			// Inactive so the flock child and collider links are in place before the components
			// wake.
			root.SetActive(false);
			var child = root.AddComponent<FlockChild>();
			SurvivalRig.Set(child, "_species", FlockSpecies.Seagull);
			var bird = root.AddComponent<Interactive_BIRD>();
			bird.HealthPoints = 10f;
			bird.IsDamageable = true;
			SurvivalRig.Set(bird, "_flockChild", child);
			var collider = root.AddComponent<BoxCollider>();
			collider.enabled = false;
			SurvivalRig.Set(bird, "_interactiveCollider", collider);
			return bird;
		}

		[Fact]
		public void ShotBirdFallsAsACarcassIntoTheWorldAndGivesHuntingExperience()
		{
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			StrandedWorld world = World();
			Interactive_BIRD bird = Gull();
			// Parented under a flock object first, so the move to the save container on death can
			// be seen.
			bird.transform.SetParent(new GameObject("Flock").transform);
			bird.gameObject.SetActive(true);
			Engine.Frame();

			var arrow = new GameObject("Arrow").AddComponent<InteractiveObject>();
			arrow.SetOwner(player);
			// 25 damage against 10 health points kills the bird with one hit.
			bird.Damage(25f, arrow);

			Assert.False(bird.IsAlive);
			Assert.True(bird.CanPickUp);
			Assert.Equal(world.SaveDynamicContainer, bird.transform.parent);
			Assert.Equal(FlockChildState.Dying, bird.GetComponent<FlockChild>().CurrentState);
			// A hit (1) and a small kill (5).
			Assert.Equal(6f, player.PlayerSkills.Save().GetField("hunting").GetValue<float>());
		}

		[Fact]
		public void BirdTrapOpensAfterThreeGameHoursCatchesALandingGullAndHandsOverItsCarcass()
		{
			// Fixed seed so flock spawning and landing choices repeat on every run.
			Random.InitState(5);
			SurvivalRig.Scene();
			HandsRig rig = HandsRig.Create();
			World();
			new GameObject("LandingSpots").AddComponent<LandingSpotController>();
			// One second per frame; a game day takes 2400 s, so a game hour takes 100 s.
			Engine.DeltaTime = 1f;

			// A seagull flock about the trap all afternoon.
			Interactive_BIRD gull = Gull();
			gull.gameObject.SetActive(true);
			var flock = new FlockData();
			SurvivalRig.Set(flock, "_species", FlockSpecies.Seagull);
			SurvivalRig.Set(flock, "_prefab", gull.GetComponent<FlockChild>());
			// Three gulls at 100 percent, flying from 12 to 20 o'clock, which covers the whole run
			// from 12:00.
			SurvivalRig.Set(flock, "_population", 3);
			SurvivalRig.Set(flock, "_percentage", 100);
			SurvivalRig.Set(flock, "_startTime", 12f);
			SurvivalRig.Set(flock, "_endTime", 20f);
			var audio = new GameObject("FlockAudio");
			audio.SetActive(false);
			var flockAudio = audio.AddComponent<FlockAudio>();
			SurvivalRig.Set(flockAudio, "_audioSource", audio.AddComponent<AudioSource>());
			var flocks = new GameObject("Flocks");
			flocks.SetActive(false);
			var provider = flocks.AddComponent<SimpleFlockProvider>();
			SurvivalRig.Set(provider, "_flocks", new List<FlockData> { flock });
			var controller = flocks.AddComponent<FlockController>();
			SurvivalRig.Set(controller, "_flockProvider", provider);
			SurvivalRig.Set(controller, "_size", new Vector2(20f, 10f));
			SurvivalRig.Set(controller, "_spawnBuffer", new Vector2(20f, 0f));
			controller._flockAudioPrefab = flockAudio;
			// The controller is switched on only after its provider, area size, spawn buffer and
			// audio prefab are set.
			flocks.SetActive(true);

			var root = new GameObject("Bird trap");
			root.SetActive(false);
			root.AddComponent<Rigidbody>();
			var trap = root.AddComponent<Constructing_TRAP_BIRD>();
			var spot = new GameObject("LandingSpot").AddComponent<LandingSpot>();
			spot.transform.SetParent(root.transform);
			SurvivalRig.Set(spot, "_species", FlockSpecies.Seagull);
			var proxy = new GameObject("ProxyGull");
			proxy.SetActive(false);
			SurvivalRig.Set(trap, "_landingSpot", spot);
			SurvivalRig.Set(trap, "_proxyGull", proxy);
			SurvivalRig.Set(trap, "_prefabGull", gull);
			// The trap wakes with its landing spot, its hidden proxy gull and the gull prefab it
			// hands over.
			root.SetActive(true);

			// Set at 12:00, it keeps its spot closed until 15:00 (300 s).
			Engine.Run(290);
			// At 290 s, 2.9 game hours, the trap still holds its spot and shows no bird; 300 s
			// more pass the three-hour mark, a gull lands and the proxy appears.
			Assert.True(spot.Occupied);
			Assert.False(proxy.activeSelf);
			Engine.Run(300);
			Assert.True(proxy.activeSelf);

			LocalizedNotification shown = null;
			// The listener is attached only around Interact, so the captured notification can only
			// come from the catch.
			EventManager.EventDelegate<NewNotificationEvent<LocalizedNotification>> listener = e => shown = e.Notification;
			EventManager.AddListener(listener);
			Assert.True(trap.Interact(rig.Player));
			EventManager.RemoveListener(listener);
			// The caught bird arrives dead in the rig's storage, and the notification names it by
			// its display name.
			Assert.False(rig.Storage.Get<Interactive_BIRD>().IsAlive);
			Assert.Equal("TRAP_BIRD_NTF_CAUGHT_BIRD_DESC", shown.MessageText.Term);
			Assert.Equal(new[] { rig.Storage.Get<Interactive_BIRD>().DisplayName }, shown.MessageText.Args);
			// After the hand-over the trap is closed again: proxy hidden, spot held.
			Assert.False(proxy.activeSelf);
			Assert.True(spot.Occupied);
		}
	}
}
