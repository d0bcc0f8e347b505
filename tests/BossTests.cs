/*
 * Builds a boss creature the way its prefab holds it, wires its goal's damage event to the
 * creature, and then drives engine frames to check how it behaves. A shark stays idle while the
 * swimmer is far away, wakes and bites once the swimmer comes close, and dies after two hits. When
 * a player is the owner of the spear, the kill is credited to the hunting skill.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Prinelix.Tests
{
	public class BossTests : EngineTest
	{
		/// <summary>
		/// A boss as its prefab holds it: body, animation, mouth and the mission goal whose damage
		/// event the creature listens to.
		/// </summary>
		private static T Boss<T>(Vector3 position) where T : Piscus_Creature
		{
			var root = new GameObject(typeof(T).Name);
			// The root stays inactive while its parts are wired, so the components only come alive
			// at 715, once every field is set.
			root.SetActive(false);
			root.transform.position = position;
			var boss = root.AddComponent<T>();
			var animation = root.AddComponent<Piscus_Animation>();
			var model = new GameObject("Model");
			model.transform.SetParent(root.transform);
			SurvivalRig.Set(animation, "_animationModel", model.transform);
			SurvivalRig.Set(animation, "_animatorController", model.AddComponent<Animator>());
			var mouth = new GameObject("Mouth");
			mouth.transform.SetParent(root.transform);
			mouth.transform.localPosition = Vector3.forward;
			var goal = root.AddComponent<InteractiveObject_GOAL>();
			goal.HealthPoints = 100f;
			goal.IsDamageable = true;
			var damaged = new BaseActionUnityEvent();
			// This listener is how goal.Damage reaches the creature: the goal raises _damaged, and
			// Damaged switches the boss's state.
			damaged.AddListener(boss.Damaged);
			SurvivalRig.Set(goal, "_damaged", damaged);
			goal.Destroyed = new UnityEvent();
			SurvivalRig.Set(boss, "_interactiveObject", goal);
			SurvivalRig.Set(boss, "_rigidBody", root.AddComponent<Rigidbody>());
			SurvivalRig.Set(boss, "_animation", animation);
			SurvivalRig.Set(boss, "_mouthPosition", mouth.transform);
			SurvivalRig.Set(boss, "_mouthPlayerPosition", mouth.transform);
			SurvivalRig.Set(boss, "_canAttack", true);
			SurvivalRig.Set(boss, "_aggression", 100f);
			SurvivalRig.Set(boss, "_attackEventChance", 0f);
			boss.EngagePlayerDistance = 25f;
			boss.EnteredTargetProximity = new UnityEvent();
			boss.LeftTargetProximity = new UnityEvent();
			boss.AttackedPlayer = new UnityEvent();
			root.SetActive(true);
			return boss;
		}

		[Fact]
		public void BossSharkWakesForANearSwimmerBitesAndDiesGivingMonsterExperience()
		{
			// A fixed seed makes the creature's random draws the same on every run.
			Random.InitState(3);
			SurvivalRig.Scene();
			Player player = SurvivalRig.Compose();
			player.gameObject.AddComponent<CharacterController>();
			player.Movement.inWater = true;
			player.transform.position = new Vector3(0f, -1f, 60f);
			Boss_Shark shark = Boss<Boss_Shark>(new Vector3(0f, -1f, 0f));
			bool awakened = false;
			shark.Awakened += () => awakened = true;

			Engine.Run(60);
			Assert.Equal(Piscus_Creature.PiscusBehaviour.Idle, shark.CurrentState);
			Assert.False(awakened);

			player.transform.position = new Vector3(0f, -1f, 6f);
			Engine.Run(600);
			Assert.True(awakened);
			// A healthy player regenerates a little since the bite.
			Assert.InRange(player.Statistics.HealthPercent * Statistics.HEALTH_POINTS_MAXIMUM, 700f - 100f, 701f - 100f);

			var goal = shark.GetComponent<InteractiveObject_GOAL>();
			bool destroyed = false;
			goal.Destroyed.AddListener(() => destroyed = true);
			var spear = new GameObject("Spear").AddComponent<InteractiveObject>();
			spear.SetOwner(player);
			// Two hits of 60 make 120, which is more than the 100 health points set on the goal,
			// so the second hit kills the boss.
			goal.Damage(60f, spear);
			goal.Damage(60f, spear);
			Assert.Equal(Piscus_Creature.PiscusBehaviour.Die, shark.CurrentState);

			// The death animation (4 s) and the fade (3 s) come before the goal is destroyed.
			Engine.Run(60 * 8);
			Assert.True(destroyed);
			// Unity's overloaded == treats a destroyed object as null.
			Assert.True(shark == null);
			// Two hits (1 each) and a monster kill (50).
			Assert.Equal(52f, player.PlayerSkills.Save().GetField("hunting").GetValue<float>());
		}

		[Fact]
		public void BossHitToDeathFromAfarWithNoTargetDies()
		{
			SurvivalRig.Scene();
			// No player is composed here, so the shark has no target when it is hit.
			Boss_Shark shark = Boss<Boss_Shark>(new Vector3(0f, -1f, 0f));
			Engine.Run(60);

			var goal = shark.GetComponent<InteractiveObject_GOAL>();
			var spear = new GameObject("Spear").AddComponent<InteractiveObject>();
			goal.Damage(60f, spear);
			goal.Damage(60f, spear);
			Assert.Equal(Piscus_Creature.PiscusBehaviour.Die, shark.CurrentState);
		}
	}
}
