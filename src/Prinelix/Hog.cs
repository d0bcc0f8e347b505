using System.Collections;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix {

/// <summary>
/// Hog character controller.
/// </summary>
public class Hog : LandAnimal {

	/// <summary>
	/// Hog tuning: attack reach 2.5, much faster chase and flee speeds than the crab.
	/// </summary>
	const float _exploreRange = 20f;
	const float _distance_Attack = 2.5f;
	const float _distance_Chase = 20f;

	[SerializeField] float _normalAttackDamage = 75f;
	[SerializeField] float _hardAttackDamage = 90f;
	float _attackDamage;
    bool _canAttack = true;
	float _attackCooldownSeconds = 1.5f;

	const float walkSpeed = 0.5f;
	const float fleeSpeed = 5.1f;
	const float chaseSpeed = 5f;

	bool _canMove;
	float _idleTimeMax;
	float _idleTime;
	float _fleeTime;
	float _chaseTime;
	float _outOfReachTime;
	float _cantSeePlayerTime;
	float _lastAttackTime;
	bool _stunned;

	public Hog() { }

	void Awake() {
		Setup();
		SetDifficultyParams();
		// Mass is forced to 1 so the VelocityChange steering acts the same whatever the prefab
		// mass is.
		_rigidbody.mass = 1.0f;
	}

	/// <summary>
	/// Set Difficulty Params for this creature
	/// </summary>
	void SetDifficultyParams() {
		_attackDamage = _normalAttackDamage;
		if (Options.CustomSettings.Difficulty == GameDifficulty.HARD) {
			_attackDamage = _hardAttackDamage; //assign hard mode
		}

        bool isPassiveMode = Options.CustomSettings.Wildlife == GameWildlife.PASSIVE;
        // Passive wildlife disables attacking, which also stops Check_Chase_Player from ever
        // starting a chase.
        if (isPassiveMode) {
            _canAttack = false; //passive animals cannot attack
        }
	}

	public override void FixedTick() {
		// Eases toward target speed, closing about 4% of the gap per 0.02 s tick.
		_currentSpeed 		= Mathf.Lerp(_currentSpeed, _adjustedSpeed, FixedTime.TimeStep(this) * 2f);

		if (_canMove) {
			_waypointPosition 	= new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z);

			CheckBounds();
			SteerAvoidance();

			MatchGroundNormal();										// Match with ground normal to stay on the ground

			Vector3 target_direction = _waypointPosition - transform.position;	// Vector towards the target destination from the current location
			target_direction.Normalize();

			// Adding pingpong effect to side to side to make movement more interesting.
			float pingpong = Mathf.PingPong(Time.time * (_currentSpeed * 0.5f), 2f) - 1;
			// PingPong gives -1 to 1; the sway is scaled by 1.5 and the time step so it stays
			// minor.
			Vector3 x_AxisMovement	= transform.right * pingpong * 1.5f * FixedTime.TimeStep(this);

			Vector3 movement 		= target_direction * _currentSpeed + x_AxisMovement;			// The total X and Z velocity that we want
			movement.y = 0;
			Vector3 targetVelocity 	= movement;													// Keep it below the movement speed

			Vector3 f = targetVelocity - _rigidbody.velocity;	// Difference between actual velocity and our movement velocity
			f.y = 0;

			_rigidbody.AddForce(f, ForceMode.VelocityChange);			// Adding the movement forces to the rigidbody so they can interact with physics forces.
		}

		// This uses default Force mode, unlike the crab's Acceleration; with mass 1 the two give
		// the same result.
		_rigidbody.AddForce(Physics.gravity);

		_controllerVelocity = CalculateTrueVelocity();

		// The cooldown timer caps at 2.5 s so it cannot grow without bound.
		if(_lastAttackTime < _attackCooldownSeconds + 1f)
			_lastAttackTime += FixedTime.TimeStep(this);

		Animation_Move();
	}

	IEnumerator Idle_EnterState() {
		_canMove 			= false;
		_idleTime 			= 0;
		// Integer range, so idle lasts 15 to 59 whole seconds.
		_idleTimeMax 		= UnityEngine.Random.Range(15, 60);			// Amount of time to stay idle for
		_waypointPosition 	= transform.position + transform.forward;		// Just set my position for navigating
		MatchGroundNormal();
		yield break;
	}

	/// <summary>
	/// Attempts to look for nearby player to target and wanders randomly until player is within _distance_Chase distance.
	/// </summary>
	void Idle_Update() {
		_idleTime += FixedTime.TimeStep(this);

		if (_idleTime > _idleTimeMax) {									// If we are done idleing,
			CurrentState = LandAnimalState.Explore;						// go explore
			return;
		}

		if (Check_Chase_Player() && CAN_SEE_PLAYER(closestPlayer)) {	// If there is a player to chase around,
			CurrentState = LandAnimalState.Chase;						// chase them
			return;
		}

		SEARCH_FOR_PLAYER();
	}

	IEnumerator Explore_EnterState() {
		NewExploreWaypoint(_exploreRange);							// New Waypoint of X RANGE from current position
		_canMove = true;
		_adjustedSpeed = walkSpeed;
		_stuckWaypointTime = 0;
		yield break;
	}

	/// <summary>
	/// Explore until a Player is within _distance_Chase distance
	/// </summary>
	void Explore_Update() {
		if (Check_Chase_Player() && CAN_SEE_PLAYER(closestPlayer)) {	// If player is close enough, chase them
			CurrentState = LandAnimalState.Chase;
			return;
		}

		if (CheckWaypointDist(0.75f)) {									// Check if we are at the waypoint
			float rand = UnityEngine.Random.value;
			if (rand < 0.25f) {											// Default is 25% chance to switch to new waypoint.
				NewExploreWaypoint(_exploreRange);
				return;
			}
			CurrentState = LandAnimalState.Idle;						// Otherwise, become idle
		}

		CheckIfStuck();		
		SEARCH_FOR_PLAYER();															
	}

	/// <summary>
	/// Returns true if player is within ranges to chase, otherwise returns false
	/// </summary>
	/// <returns></returns>
	private bool Check_Chase_Player() {
        if (!_canAttack) {
            return false;
        }

		if (closestPlayer.IsNullOrDestroyed() == false) {				// If the closest player to this mob is valid and not destroyed
			if (distanceToClosestPlayer < _distance_Chase) {			// And in chasing distance
				CheckPlayerOutOfReach(closestPlayer);
				// Chasing starts only on a tick where the player is fully reachable.
				if(_outOfReachTime == 0) {
					return true;							// Then return true to chase them
				}

			}
		}

		return false;
	}

	IEnumerator Chase_EnterState() {
		if (closestPlayer.IsNullOrDestroyed()) {	// Check if closest player is destroyed
			CurrentState = LandAnimalState.Idle;	// Then go idle
			yield break;
		}

		_canMove = true;
		_adjustedSpeed = chaseSpeed;					// Increase movement speed to chase speed.
		_stuckWaypointTime = 0;
		
		_chaseTime = 0;
		// Resetting here keeps unseen time from a previous chase from ending the new one early.
		_cantSeePlayerTime = 0;
		NewChaseWaypoint(closestPlayer.transform.position, 2f * 2f, _distance_Attack * 0.75f);
		yield break;
	}

	/// <summary>
	/// Chase the Player player
	/// </summary>
	void Chase_Update() {
		_chaseTime += FixedTime.TimeStep(this);										// Add to total chase time
		if (closestPlayer.IsNullOrDestroyed() || _chaseTime > 120f) {				// If player is destroyed or chase time exceeds 120 seconds
			CurrentState = LandAnimalState.Explore;									// Go back to explore
			return;
		}

		// Chase ends by distance only beyond 40 units, twice the start range.
		if (distanceToClosestPlayer > _distance_Chase * 2f) {						// If player is too far away stop chasing.
			CurrentState = LandAnimalState.Explore;
			return;
		}

		CheckPlayerOutOfReach(closestPlayer);
		// Unreachable for more than 5 s: a far player is dropped, a near one is fled from.
		if(_outOfReachTime > 5f) {
			if (distanceToClosestPlayer > _distance_Chase) {						// If player total distance to closest player exceed chase range, explore.
				CurrentState = LandAnimalState.Explore;
			} else {																// Else, flee from player, they are close and cant be reached so flee.
				CurrentState = LandAnimalState.Flee;
			}
			return;
		}

		if (!CAN_SEE_PLAYER(closestPlayer)) {
			_cantSeePlayerTime += FixedTime.TimeStep(this);
			if(_cantSeePlayerTime > 5f) {
				CurrentState = LandAnimalState.Explore;
				_cantSeePlayerTime = 0.0f;
				return;
			}
		} else {
			_cantSeePlayerTime = 0.0f;
		}

		if (distanceToClosestPlayer < _distance_Attack) {							// Player is within attacking distance
			_canMove 			= false;											// Stands still
			MatchGroundNormal();													// Stick to ground
			_waypointPosition = closestPlayer.transform.position;
		} else {																	// Player not within attacking distance
			_canMove = true;
			if (CheckWaypointDist(0.75f)) {											// If we are at the waypoint
                // Waypoint offset is 2.25, just inside the 2.5 attack reach.
                NewChaseWaypoint(closestPlayer.transform.position, 2f * 2f, _distance_Attack - 0.25f);                  // Create new waypoint
			}
			CheckIfStuck();
		}

		SEARCH_FOR_PLAYER();
		Attempt_Attack();

	}

	IEnumerator Flee_EnterState() {
		NewAvoidWaypoint(4, 0);					// Create a new waypoint in the opposite direction of the player with a range of 4
		_canMove 			= true;					// Tells us we can move
		_fleeTime 			= 0;
		_adjustedSpeed 		= fleeSpeed;			// Set speed to flee speed.
		_stuckWaypointTime 	= 0;
		yield break;
	}

	/// <summary>
	/// Create an avoidance waypoint, and flee while checking if we are stuck
	/// </summary>
	void Flee_Update() {
		if (CheckWaypointDist(0.75f)) {				// Once we reach the avoidance waypoint
			NewAvoidWaypoint(4, 0);					// Create a new one
		}

		_fleeTime += FixedTime.TimeStep(this);
		if (closestPlayer.IsNullOrDestroyed()) {	// If we don't have a target, go explore
			CurrentState = LandAnimalState.Explore;
			return;
		}

		if (distanceToClosestPlayer > _distance_Chase && _fleeTime > 10 || _fleeTime > 25) {	// If we are far enough away from the target, go to explore
			CurrentState = LandAnimalState.Explore;
			return;
		}

		if (Check_Chase_Player() && CAN_SEE_PLAYER(closestPlayer)) {// If player is close enough,
			CurrentState = LandAnimalState.Chase;					// cancel fleeing and chase them.
			return;
		}

		CheckIfStuck();
		SEARCH_FOR_PLAYER();
		Attempt_Attack();
	}



	void Attempt_Attack() {
        if (!_canAttack) {
            return;
        }

        SEARCH_FOR_PLAYER();
		if (closestPlayer.IsNullOrDestroyed()) {
			return;
		}

		// Attack needs range, an elapsed cooldown and a clear ray to a point just below the
		// player's camera.
		if (distanceToClosestPlayer < _distance_Attack && _lastAttackTime > _attackCooldownSeconds) {	// Once we are close enough, attack

			Vector3 sourcePos = closestPlayer.PlayerCamera.transform.position + ((-Vector3.up * 0.17f));
			Vector3 distdif = sourcePos - transform.position;

			if (!Physics.Raycast(transform.position, distdif, out RaycastHit hit, distdif.magnitude, _avoidanceMask, QueryTriggerInteraction.Ignore)) {	// If we can see the player
				Attack_Player(closestPlayer);
				_lastAttackTime = 0f;
			}


		}
	}

	/// <summary>
	/// Attack nearby player, sometimes knocking them back with a jump attack.
	/// </summary>
	void Attack_Player(IPlayer player) {
		OnAttacked();											// Invoke Attack Event
		
		Vector3 delta = player.transform.position - transform.position;
		float sqrdist = delta.sqrMagnitude;

		if (sqrdist < 3f.Sqr()) {
			player.Statistics.ApplyDamage(_attackDamage, transform.position, "Hog");
			// Half of the hits that land also knock the player back toward and up, with the jump
			// animation instead of a normal attack.
			if (Random.value < 0.5f) {
				Animation_JumpAttack();
				Vector3 myPosition = transform.position;
				Vector3 targetPosition = player.transform.position;
				Vector3 direction = targetPosition - myPosition;

				// The knock direction is not normalised, so a farther player is pushed harder; the
				// upward part is fixed at 2.5.
				player.Movement.AddVelocity(direction + (Vector3.up * _distance_Attack), 4f);

			}else {
				Animation_Attack();
			}
			
		}
	}

	/// <summary>
	/// Dying state. Kills animal.
	/// </summary>
	IEnumerator Dying_EnterState() {
		_movementCollider.enabled = false;

		// Kill self
		BravaNia.Destroy<Hog>(this);
		yield break;
	}

	/// <summary>
	/// Player to picked to chase is always closest player currently
	/// </summary>
	public void TakeDamage() {
        // Receiced Damage from another player or an animal (hungry bear killing an horse)
        if (!_stunned) {
			Animation_TakeDamage();

			StartCoroutine(TakeDamageStun());
		}

		SEARCH_FOR_PLAYER();
		// Unreachable for over a second after being hit makes the hog flee rather than retaliate.
		if (_outOfReachTime > 1f) {
			CurrentState = LandAnimalState.Flee;
			return;
		}

		if (!CAN_SEE_PLAYER(closestPlayer)) {
			CurrentState = LandAnimalState.Flee;
			return;
		}

		if (closestPlayer.IsNullOrDestroyed()) {		// By the time it can retaliate player may have logged out...
			CurrentState = LandAnimalState.Explore;
			return;
		}

		if (Check_Chase_Player()) {
			CurrentState = LandAnimalState.Chase;
			return;
		}

		CurrentState = LandAnimalState.Flee;
	}

	/// <summary>
	/// Speed is zeroed for 1 s and restored only if still lower; the stun flag clears 2 s later.
	/// </summary>
	IEnumerator TakeDamageStun() {
		_stunned = true;
		float originalCurrentSpeed = _currentSpeed;
		float originalAdjustedSpeed = _adjustedSpeed;
		_currentSpeed = 0;
		_adjustedSpeed = 0;
		yield return new WaitForSeconds(1f);
		if(originalCurrentSpeed > _currentSpeed) {
			_currentSpeed = originalCurrentSpeed;
		}
		if (originalAdjustedSpeed > _adjustedSpeed) {
			_adjustedSpeed = originalAdjustedSpeed;
		}
		yield return new WaitForSeconds(2f);
		_stunned = false;
		yield break;
	}

	void CheckPlayerOutOfReach(IPlayer player) {
		
		bool notReachablePlayer = false;
		// Check if player is on a ladder
		if (player.Movement.ClimbingLadder) {
			notReachablePlayer = true;
		}

		// The hog's height limit is 3 units, lower than the crab's 4.
		if (player.transform.position.y - transform.position.y > 3f) {
			notReachablePlayer = true;
		}

		// Player is unreachable below the minimum height for exploration.
		if (player.transform.position.y < minExploreHeight) {
			notReachablePlayer = true;
		}

		if (player.Movement.CheckVehicle()) {
			notReachablePlayer = true;
		}


		if (player.Movement.inWater) {
			notReachablePlayer = true;
		}

		bool weird = false;

		// Within 5 units, a 1.5 unit height difference already counts as out of reach.
		if(distanceToClosestPlayer < 5f) {
			if (player.transform.position.y - transform.position.y > 1.5f) {
				weird = true;
			}
		}

		if(notReachablePlayer || weird) {
			_outOfReachTime = _outOfReachTime + FixedTime.TimeStep(this);
		} else {
			_outOfReachTime = 0.0f;
		}
	}

	void Animation_TakeDamage() {
		if(_animator == null) {
			return;
		}

		_animator.SetTrigger("TakeDamage");
	}

	void Animation_Die() {
		if(_animator == null) {
			return;
		}

		_animator.CrossFade("Die", 0.2f);
	}

	int attackAnimationStyle;
	void Animation_Attack() {
		if (_animator == null) {
			return;
		}

		// Alternates attack styles 0 and 1.
		if (attackAnimationStyle > 1) {
			attackAnimationStyle = 0;
		}

		_animator.SetFloat("AttackStyle", attackAnimationStyle);
		attackAnimationStyle++;

		_animator.Play("Attack");
	}

	void Animation_JumpAttack() {
		if (_animator == null) {
			return;
		}

		_animator.Play("JumpAttack");
	}

	void Animation_Move() {
		if (_animator == null) {
			return;
		}

		// Speed is clamped to 0 to 1 for the animator, unlike the crab's raw value.
		_animator.SetFloat("Speed", Mathf.Clamp01(_controllerVelocity));
	}
}

}
