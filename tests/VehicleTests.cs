/*
 * Builds a player, a raft sail and a boat motor from bare GameObjects. Each object is kept
 * inactive while its serialized fields are set, then activated. The paddle test checks that a
 * stroke's turn does not depend on the raft's mass. The motor test sets the fixed step to a tenth
 * of a game hour, so the tank's fuel can be traced frame by frame until it runs dry.
 */
using System;
using System.Reflection;
using Prinelix.Crafting;
using Rewired;
using UnityEngine;
using Xunit;
using static Prinelix.Example.SceneBuilder;

namespace Prinelix.Tests
{
	public class VehicleTests : EngineTest
	{
		/// <summary>
		/// A player with its input, character and (parked) movement, as the player prefab holds them.
		/// </summary>
		private static Prinelix.Player Player()
		{
			// Both movement axes are registered before the player is added, so the player's input
			// can read them.
			ReInput.StandIn.AddAction(RewiredAction.Move_Horizontal, "Move Horizontal", InputActionType.Axis);
			ReInput.StandIn.AddAction(RewiredAction.Move_Vertical, "Move Vertical", InputActionType.Axis);
			Rewired.Player input = ReInput.StandIn.AddPlayer(true, true);

			var go = new GameObject("Player");
			// Inactive while its fields are set, so the components see them when the object is
			// activated.
			go.SetActive(false);
			var player = go.AddComponent<Prinelix.Player>();
			var character = go.AddComponent<Character>();
			Set(character, "_playerCharacterPosition", new GameObject("Seat").transform);
			var body = new GameObject("Body");
			body.SetActive(false);
			Set(player, "_character", character);
			// Movement sits on a separate inactive object, so the player is mounted without it
			// running.
			Set(player, "_movement", body.AddComponent<Movement>());
			go.SetActive(true);
			player.SetInput(input);
			return player;
		}

		private static Constructing_BOAT_MOTOR BoatMotor()
		{
			var go = new GameObject("Motor");
			go.SetActive(false);
			var rigidbody = go.AddComponent<Rigidbody>();
			var movement = go.AddComponent<MotorVehicleMovement>();
			Set(movement, "_operatingPosition", new GameObject("Operating").transform);
			Set(movement, "_rudder", new GameObject("Rudder").transform);
			var motor = go.AddComponent<Constructing_BOAT_MOTOR>();
			Set(motor, "_vehicleMovement", movement);
			go.SetActive(true);
			// Placing the motor on a raft binds the raft's rigidbody.
			movement.Rigidbody = rigidbody;
			return motor;
		}

		[Fact]
		public void PaddleStrokeTurnsTheRaftAtItsTurnRateWhateverItWeighs()
		{
			Prinelix.Player player = Player();
			var go = new GameObject("Sail");
			go.SetActive(false);
			var rigidbody = go.AddComponent<Rigidbody>();
			rigidbody.mass = 200f;
			go.AddComponent<BoxCollider>().size = new Vector3(3f, 0.6f, 3f);
			var movement = go.AddComponent<PaddleVehicleMovement>();
			var sail = go.AddComponent<Constructing_SAIL>();
			Set(sail, "_vehicleMovement", movement);
			go.SetActive(true);
			movement.Rigidbody = rigidbody;

			// Interact mounts the player. A full right axis for two frames gives one stroke, and
			// the 0.3 rad/s turn is expected even with a mass of 200.
			Assert.True(sail.Interact(player));
			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Horizontal, 1f);
			Engine.Run(2);

			// One stroke adds its turn rate of 0.3 rad/s (a velocity change).
			Assert.Equal(0.3f, rigidbody.angularVelocity.y, 3);
		}

		[Fact]
		public void RunningMotorBurnsFuelPerGameHourAndStopsWhenEmpty()
		{
			new GameObject("Time").AddComponent<GameTime>();
			Prinelix.Player player = Player();
			Constructing_BOAT_MOTOR motor = BoatMotor();
			IHaveFuel tank = (IHaveFuel)motor.VehicleMovement;

			// With an empty tank the motor refuses the player; after one litre it accepts him and
			// becomes his vehicle.
			Assert.False(motor.Interact(player));
			tank.Refill(1f);
			Assert.True(motor.Interact(player));
			Assert.Same(motor, player.Movement.Vehicle);

			ReInput.StandIn.SetAxis(0, RewiredAction.Move_Vertical, 1f);
			// Each frame is a tenth of a game hour. At 5/11 litres per hour, 11 frames (1.1 hours)
			// burn exactly 0.5 litres.
			Time.fixedDeltaTime = GameTime.OneGameHour / 10f;
			Engine.DeltaTime = Time.fixedDeltaTime;
			Engine.Run(11);

			// 5/11 litres per running game hour: 1.1 hours leave half a litre.
			Assert.Equal(0.5f, tank.Fuel, 2);
			Assert.True(motor.VehicleMovement.Operating);

			// 12 more frames (1.2 hours) would burn 6/11 ≈ 0.545 litres, more than the remaining
			// half litre, so the tank empties and the motor stops.
			Engine.Run(12);
			Assert.Equal(0f, tank.Fuel);
			Assert.False(motor.VehicleMovement.Operating);
		}
	}
}
