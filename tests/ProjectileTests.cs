/*
 * Builds an arrow and its targets by hand, setting their fields through SceneBuilder's Set, fires
 * the arrow along +z with an impulse of 30 and checks the result one frame later. The arrow starts
 * at (0, 1, 0) and each target sits 0.6 ahead of it at (0, 1, 0.6). The name of the physic
 * material on the struck collider is the only thing that differs between the surfaces tried. Flesh
 * expects the arrow to stick and deal damage. Rock and Flesh_Break, on a collider without a
 * rigidbody, expect it destroyed without exceptions.
 */
using System;
using System.Reflection;
using Prinelix.Crafting;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class ProjectileTests : EngineTest
	{
		/// <summary>
		/// An arrow as its prefab holds it: rigidbody, collider, ray probe 0.5 ahead, 20 damage.
		/// </summary>
		private static Interacting_ARROW Arrow()
		{
			var go = new GameObject("Arrow");
			// Inactive while every reference is set, then activated once they are all in place.
			go.SetActive(false);
			go.transform.position = new Vector3(0f, 1f, 0f);
			// Built facing +x, and the sticking test shows it ends facing +z, the way it flew.
			go.transform.rotation = Quaternion.LookRotation(Vector3.right);
			var movement = go.AddComponent<ProjectileMovement>();
			Set(movement, "_collisionDetection", go.AddComponent<RaycastProjectileCollisionDetection>());
			// A mask of -1 includes every layer.
			Set(movement, "_collisionLayermask", (LayerMask)(-1));
			Set(movement, "_projectileHead", 0.5f);
			Set(movement, "_projectileDamage", 20f);
			Set(movement, "_trailRenderer", new GameObject("Trail").AddComponent<TrailRenderer>());
			Set(movement, "_rigidbody", go.AddComponent<Rigidbody>());
			Set(movement, "_collider", go.AddComponent<BoxCollider>());
			Set(movement, "_gib", new GameObject("ArrowGib"));
			Set(go.AddComponent<Interacting_ARROW>(), "_projectileMovement", movement);
			go.SetActive(true);
			return go.GetComponent<Interacting_ARROW>();
		}

		/// <summary>
		/// A shootable object (an animal, say) whose collider's physic material names its surface.
		/// </summary>
		private static Shootable Target(string surface, DamageUnityEvent shot)
		{
			var go = new GameObject("Target");
			go.AddComponent<BaseObject>();
			go.transform.position = new Vector3(0f, 1f, 0.6f);
			// Only the material's name is given, and it carries the surface.
			go.AddComponent<BoxCollider>().sharedMaterial = new UnityEngine.PhysicMaterial(surface);
			go.AddComponent<Rigidbody>();
			var shootable = go.AddComponent<Shootable>();
			Set(shootable, "_shot", shot);
			return shootable;
		}

		private static void Fire(Interacting_ARROW arrow)
		{
			// What the bow does on release: the arrow flies forward, here along +z.
			arrow.ProjectileMovement.enabled = true;
			arrow.ProjectileMovement.Fire();
			// With the default rigidbody mass of 1, an impulse of 30 gives a velocity of 30 units
			// per second along +z.
			arrow.rigidbody.AddForce(Vector3.forward * 30f, ForceMode.Impulse);
		}

		[Fact]
		public void ArrowSticksInFleshAndDamagesIt()
		{
			float damage = 0f;
			var shot = new DamageUnityEvent();
			shot.AddListener(args => damage += args.Damage);
			Shootable target = Target("Flesh", shot);
			Interacting_ARROW arrow = Arrow();
			// One frame before firing lets the new components run their start-up.
			Engine.Frame();

			Fire(arrow);
			Engine.Frame();

			// A single hit delivers the configured 20 damage through the shot event.
			Assert.Equal(20f, damage);
			// Sticking parents the arrow to the target it hit.
			Assert.Same(target.transform, arrow.transform.parent);
			Assert.Equal(Vector3.forward, arrow.transform.forward);
		}

		[Theory]
		[InlineData("Rock")]
		[InlineData("Flesh_Break")]
		public void ArrowWithoutAGibBreaksOnAStaticSurface(string surface)
		{
			// A static collider (no rigidbody) that breaks the arrow, with or without damage; this arrow has no gib.
			var wall = new GameObject("Wall");
			wall.transform.position = new Vector3(0f, 1f, 0.6f);
			wall.AddComponent<BoxCollider>().sharedMaterial = new UnityEngine.PhysicMaterial(surface);
			Interacting_ARROW arrow = Arrow();
			// With the gib cleared, the breaking path runs with no gib to spawn.
			Set(arrow.ProjectileMovement, "_gib", null);
			int exceptions = 0;
			// Only exceptions logged between subscribing and unsubscribing are counted.
			Application.LogCallback log = (condition, trace, type) => exceptions += type == LogType.Exception ? 1 : 0;
			Application.logMessageReceived += log;
			Engine.Frame();

			Fire(arrow);
			Engine.Frame();
			Application.logMessageReceived -= log;

			Assert.Equal(0, exceptions);
			// Unity's == reports a destroyed object as equal to null, so this checks that the
			// arrow was destroyed.
			Assert.True(arrow == null);
		}
	}
}
