/*
 * Controls a land crab as a state machine of Idle, Explore, Flee and Dying on top of LandAnimal.
 * Awake sets up animations and picks the attack damage and whether attacks are allowed from the
 * difficulty and wildlife options. The state methods choose waypoints and a target speed from the
 * nearest player's distance. The crab idles and wanders, speeds up to avoid a player within 5
 * units, and flees under 3.5, biting a player closer than 1 unit while fleeing. FixedTick turns
 * the waypoint and the eased speed into a horizontal velocity on the rigidbody, adds gravity, and
 * updates the walk or idle animation.
 */
using System;
using System.Collections;
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix
{
	public class LandCrab : LandAnimal
	{
		[SerializeField]
		public Animation anim;
		private const float _exploreRange = 5f;
		private const float _distance_AvoidPlayer = 5f;
		private const float _distance_FleePlayer = 3.5f;

		[SerializeField]
		private float _normalAttackDamage = 5f;
		[SerializeField]
		private float _hardAttackDamage = 6f;
		private float _attackDamage;

		private const float walkSpeed = 0.35f;
		private const float avoidSpeed = 0.6f;
		private const float fleeSpeed = 1.1f;

		public bool _canMove = false;
		private float _currentIdleTime = 0f;
		private float _idleTime = 0f;

		private bool _canAttack = true;
		/// <summary>
		/// Seconds since the last bite while fleeing; Attack needs more than 0.5.
		/// </summary>
		private float _lastAttack = 0;

		private void Awake()
		{
			Setup();
			Animation_Setup();

			// The options are read only here, so the crab keeps these values for its lifetime.
			SetDifficultyParams();
		}

		private void SetDifficultyParams()
		{
			// Default
			_attackDamage = _normalAttackDamage;

			// Hard mode
			if(global::Options.CustomSettings.Difficulty == global::GameDifficulty.HARD) 
			{
				_attackDamage = _hardAttackDamage;
            }

			bool isPassive = global::Options.CustomSettings.Wildlife == global::GameWildlife.PASSIVE;

			// Passive
			if (isPassive)
			{
				// Passive wildlife disables bites but not avoiding or fleeing.
				_canAttack = false;
            }
		}

		public override void FixedTick()
		{
			//Current Movement Speed
			_currentSpeed = Mathf.Lerp(_currentSpeed, _adjustedSpeed, FixedTime.TimeStep(this) * 2f);

			if (_canMove)
			{
				// The waypoint is moved to the crab's height so the steering direction stays
				// horizontal.
				_waypointPosition = new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z);

				CheckBounds();

				SteerAvoidance();

				MatchGroundNormal();

				//Handle Movement
				//get direction, normalize, multiply by speed
				Vector3 inControl = _waypointPosition - transform.position;
				inControl.Normalize();

				Vector3 steerTarget = inControl * _currentSpeed;

				steerTarget.y = 0;

				Vector3 planerVelocity = steerTarget;

				// VelocityChange ignores mass, so this sets the horizontal velocity to the target
				// in one tick and leaves vertical velocity to gravity. Example: target (0.6, 0, 0)
				// and velocity (0.2, -1, 0) give (0.4, 0, 0), leaving (0.6, -1, 0).
				var remainingVelocity = planerVelocity - _rigidbody.velocity;
				remainingVelocity.y = 0;
				_rigidbody.AddForce(remainingVelocity, ForceMode.VelocityChange);
			}

			//apply gravity acceleration
			_rigidbody.AddForce(Physics.gravity, ForceMode.Acceleration);

			_controllerVelocity = CalculateTrueVelocity();

			Animation_Move();
		}

		private IEnumerator Idle_EnterState()
		{
			_canMove = false;
			_currentIdleTime = 0f;
			// The int overload of Random.Range excludes the upper bound, so the crab idles for 5
			// to 24 whole seconds.
			_idleTime = UnityEngine.Random.Range(5, 25);
			MatchGroundNormal();
			// Setting the waypoint to the crab's own position leaves no target to steer toward.
			_waypointPosition = transform.position;
			yield break;
		}

		private void Idle_Update()
		{
			_currentIdleTime += Time.deltaTime;

			if(_currentIdleTime > _idleTime)
			{
				CurrentState = LandAnimalState.Explore;
				return;
			}

			if(!closestPlayer.IsNullOrDestroyed() && distanceToClosestPlayer < _distance_AvoidPlayer)
			{
				CurrentState = LandAnimalState.Explore;
			}

			SEARCH_FOR_PLAYER();
		}

		private IEnumerator Explore_EnterState()
		{
			NewExploreWaypoint(_exploreRange);

			_canMove = true;

			_adjustedSpeed = walkSpeed;

			_stuckWaypointTime = 0f;

			yield break;
		}

		private void Explore_Update()
		{
			_adjustedSpeed = walkSpeed;

			if (!closestPlayer.IsNullOrDestroyed() && distanceToClosestPlayer < _distance_AvoidPlayer)
			{
				_adjustedSpeed = avoidSpeed;

				//arrived at destination waypoint
				if (CheckWaypointDist(0.75f))
				{
					NewAvoidWaypoint(2f, 1f);
				}

				if (distanceToClosestPlayer < _distance_FleePlayer)
				{
					CurrentState = LandAnimalState.Flee;
					return;
				}
			}

			if (distanceToClosestPlayer > _distance_AvoidPlayer && CheckWaypointDist(0.75f))
			{
				// Chance at new exploring waypoint or the thinker gets Idle state.
				float percentage = UnityEngine.Random.value;
				// Example: Random.value 0.1 picks a new waypoint and returns before the stuck
				// check, while 0.6 switches to Idle.
				if (percentage < 0.25f)
				{
					NewExploreWaypoint(_exploreRange);
					return;
				}
				else
				{
					CurrentState = LandAnimalState.Idle;
				}
			}

			CheckIfStuck();
			SEARCH_FOR_PLAYER();
		}

		private IEnumerator Flee_EnterState()
		{
			NewAvoidWaypoint(2f, 1f);
			_canMove = true;
			// Starting well above the 0.5 s cooldown lets the first bite land as soon as the
			// player comes within 1 unit.
			_lastAttack = 100;

			_adjustedSpeed = fleeSpeed;

			_stuckWaypointTime = 0f;

			yield break;
		}

		private void Flee_Update()
		{
			_lastAttack += Time.deltaTime;

			//Arrived at avoidance waypoint
			if (CheckWaypointDist(0.75f))
			{
				NewAvoidWaypoint(2f, 1f);
			}

			if (closestPlayer.IsNullOrDestroyed())
			{
				CurrentState = LandAnimalState.Explore;
				return;
			}

			//attack closest player if close
			if (distanceToClosestPlayer < 1)
			{
				Attack(closestPlayer);
			}

			if (distanceToClosestPlayer > _distance_FleePlayer)
			{
				CurrentState = LandAnimalState.Explore;
			}

			CheckIfStuck();
			SEARCH_FOR_PLAYER();
		}

		private void Attack(IPlayer player)
		{
			if(_lastAttack > 0.5f)
			{
				// The passive check sits inside the cooldown test, so a disabled bite does not
				// reset the timer.
				if (_canAttack == false)
					return;

				_lastAttack = 0f;
				player.Statistics.ApplyDamage(_attackDamage, transform.position, "Crab");
				Animation_Attack();
				OnAttacked();
			}
		}

		private IEnumerator Dying_EnterState()
		{
			// Releasing all constraints and setting mass 1 lets the body fall and tumble freely.
			_rigidbody.mass = 1;
			_rigidbody.constraints = RigidbodyConstraints.None;
			Animation_Die();
			BravaNia.Destroy(this);
			yield break;
		}

		public void TakeDamage()
		{
			Animation_TakeDamage();
		}

		#region Animations

		private void Animation_Setup()
		{
			if (anim == null)
				return;

			anim.wrapMode = WrapMode.Loop;

			anim["Death"].wrapMode = WrapMode.Once;
			anim["Attack"].wrapMode = WrapMode.Once;
			anim["Attack"].layer = 2;
		}

		private void Animation_TakeDamage()
		{
			if (anim == null)
				return;
			
			anim.CrossFade("Death");
		}

		private void Animation_Die()
		{
			if (anim == null)
				return;

			anim.CrossFade("Death");
		}

		private void Animation_Attack()
		{
			if (anim == null)
				return;

			anim.CrossFade("Attack", 0.01f);
		}

		private void Animation_Move()
		{
			if (anim == null)
				return;

			if (_controllerVelocity >= 0.2f)
			{
				// Walk playback scales with true velocity: 0.2 plays at 1×, and a velocity of 0.35
				// plays at 1.75×.
				anim["Walk"].speed = 5 * _controllerVelocity;
				anim.CrossFade("Walk");
			}
			else
			{
				anim.CrossFade("Idle");
			}
		}

		#endregion
	}
}
