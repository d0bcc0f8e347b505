using System.Collections;
using Prinelix;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix {

/// <summary>
/// Giant Crab character controller.
/// </summary>
public class GiantCrab : LandAnimal {

	/// <summary>
	/// Shared range used for each new explore waypoint, so the crab wanders at most about this far
	/// per leg.
	/// </summary>
	const float _exploreRange = 20f;
	const float _distance_Attack = 2.25f;
	const float _distance_Chase = 20f;

	[SerializeField] float _normalAttackDamage = 75f;
	[SerializeField] float _hardAttackDamage = 90f;
	float _attackDamage;
	bool _canAttack = true;
	float _attackCooldownSeconds = 1.5f;

	const float walkSpeed = 0.5f;
	const float fleeSpeed = 2.1f;
	const float chaseSpeed = 2.5f;

	bool _canMove;
	float _idleTimeMax;
	float _idleTime;
	float _fleeTime;
	float _chaseTime;
	float _outOfReachTime;
	float _cantSeePlayerTime;
	float _lastAttackTime;
	bool _stunned;

	public GiantCrab() { }

	void Awake() {
		Setup();
		SetDifficultyParams();
		// Mass is forced to 1 after Setup so the VelocityChange steering and gravity acceleration
		// below act the same whatever the prefab mass is.
		_rigidbody.mass = 1.0f;
	}

	/// <summary>
	/// Set Difficulty Params for this creature
	/// </summary>
	void SetDifficultyParams() {
		// Normal damage is assigned first so any difficulty other than HARD falls back to it.
		_attackDamage = _normalAttackDamage;
		if (Options.CustomSettings.Difficulty == GameDifficulty.HARD) {
			_attackDamage = _hardAttackDamage; //assign hard mode
		}

		// Passive wildlife only disables attacking; with _canAttack false, Check_Chase_Player
		// never returns true, so the crab never enters Chase on its own.
		bool isPassiveMode = Options.CustomSettings.Wildlife == GameWildlife.PASSIVE;
		if (isPassiveMode) {
			_canAttack = false; //passive animals cannot attack
		}
	}

	public override void FixedTick() {
		// Eases toward the state's target speed; at a 0.02 s step the factor is 0.04, so about 4%
		// of the gap closes per tick.
		_currentSpeed 		= Mathf.Lerp(_currentSpeed, _adjustedSpeed, FixedTime.TimeStep(this) * 2f);

		if (_canMove) {
			// Waypoint height is flattened to the crab's own height so the steering direction
			// stays horizontal.
			_waypointPosition 	= new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z);

			CheckBounds();
			SteerAvoidance();

			MatchGroundNormal();										// Match with ground normal to stay on the ground

			Vector3 target_direction = _waypointPosition - transform.position;	// Vector towards the target destination from the current location
			target_direction.Normalize();

			// Adding pingpong effect to side to side to make movement more interesting.
			float pingpong = Mathf.PingPong(Time.time * (_currentSpeed * 0.5f), 2f) - 1;
			// PingPong yields a value from -1 to 1, scaled by 1.5 and the time step, so the
			// sideways sway stays small next to forward speed.
			Vector3 x_AxisMovement	= transform.right * pingpong * 1.5f * FixedTime.TimeStep(this);

			Vector3 movement 		= target_direction * _currentSpeed + x_AxisMovement;			// The total X and Z velocity that we want
			movement.y = 0;
			Vector3 targetVelocity 	= movement;													// Keep it below the movement speed

			// The force is the velocity gap, so VelocityChange snaps horizontal velocity to the
			// target each tick while y is left to gravity.
			Vector3 f = targetVelocity - _rigidbody.velocity;	// Difference between actual velocity and our movement velocity
			f.y = 0;

			_rigidbody.AddForce(f, ForceMode.VelocityChange);			// Adding the movement forces to the rigidbody so they can interact with physics forces.
		}

		// Gravity is added by hand every tick, even when standing still, so the body stays
		// grounded.
		_rigidbody.AddForce(Physics.gravity, ForceMode.Acceleration);

		_controllerVelocity = CalculateTrueVelocity();

		// The cooldown timer stops counting at 2.5 s (cooldown + 1) so it cannot grow without
		// bound while idle.
		if(_lastAttackTime < _attackCooldownSeconds + 1f)
			_lastAttackTime += FixedTime.TimeStep(this);

		Animation_Move();
	}

	IEnumerator Idle_EnterState() {
		_canMove 			= false;
		_idleTime 			= 0;
		// Integer Random.Range excludes the upper bound, so idle lasts 30 to 119 whole seconds.
		_idleTimeMax 		= UnityEngine.Random.Range(30, 120);			// Amount of time to stay idle for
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

		// Chase needs both range/reachability and line of sight; either alone keeps the crab idle.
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
			// Reaching a waypoint leads to another waypoint one time in four and to Idle
			// otherwise.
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
				// Chasing starts only when the player is fully reachable this tick; any
				// out-of-reach time above zero blocks it.
				if(_outOfReachTime == 0) {
					return true;							// Then return true to chase them
				}

			}
		}

		return false;
	}

	IEnumerator Chase_EnterState() {
		// Entering Chase with no valid player falls back to Idle instead of building a waypoint on
		// a destroyed target.
		if (closestPlayer.IsNullOrDestroyed()) {	// Check if closest player is destroyed
			CurrentState = LandAnimalState.Idle;	// Then go idle
			yield break;
		}

		_canMove = true;
		_adjustedSpeed = chaseSpeed;					// Increase movement speed to chase speed.
		_stuckWaypointTime = 0;

		_chaseTime = 0;
		// Waypoints are built near the player, using 0.75 of the attack distance (about 1.69) so
		// the crab stops inside striking range.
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

		// Chase only ends by distance at twice the chase range (40), so a player who just steps
		// past 20 is still followed.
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

		// Inside attack range the crab stops and keeps its waypoint on the player so it stays
		// facing them.
		if (distanceToClosestPlayer < _distance_Attack) {							// Player is within attacking distance
			_canMove 			= false;											// Stands still
			MatchGroundNormal();													// Stick to ground
			_waypointPosition = closestPlayer.transform.position;
		} else {																	// Player not within attacking distance
			_canMove = true;
			if (CheckWaypointDist(0.75f)) {											// If we are at the waypoint
				NewChaseWaypoint(closestPlayer.transform.position, 2f * 2f, _distance_Attack * 0.75f);					// Create new waypoint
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
		if(!_canAttack) {
			return;
		}

		SEARCH_FOR_PLAYER();
		if (closestPlayer.IsNullOrDestroyed()) {
			return;
		}

		// An attack needs range, an elapsed cooldown and a clear ray on the avoidance mask to a
		// point just below the player's camera.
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
	/// Attack nearby player.
	/// </summary>
	void Attack_Player(IPlayer player) {
		OnAttacked();											// Invoke Attack Event

		Animation_Attack();

		Vector3 delta = player.transform.position - transform.position;
		float sqrdist = delta.sqrMagnitude;

		// Damage is applied only within 3 units, a second check from the player's root rather than
		// the camera point used for the ray.
		if (sqrdist < 3f.Sqr()) {
			player.Statistics.ApplyDamage(_attackDamage, transform.position, "Giant Crab Nip");
		}
	}

	/// <summary>
	/// Dying state. Kills animal.
	/// </summary>
	IEnumerator Dying_EnterState() {
		_movementCollider.enabled = false;

		// Kill self
		BravaNia.Destroy<GiantCrab>(this);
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
		// Unreachable for over a second after being hit sends the crab to Flee rather than Chase.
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
	/// Speed is zeroed for 1 s, then restored only if nothing raised it in the meantime; the stun
	/// flag clears 2 s later.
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

		// Players more than 4 units above the crab count as unreachable.
		if (player.transform.position.y - transform.position.y > 4f) {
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

		// Up close (under 4.5), even 1.5 units of height difference counts as out of reach.
		if(distanceToClosestPlayer < 4.5f) {
			if (player.transform.position.y - transform.position.y > 1.5f) {
				weird = true;
			}
		}

		if(notReachablePlayer || weird) {
			// Accumulates while unreachable and resets to zero on any reachable tick, so the
			// thresholds measure continuous time.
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

		// Cycles attack styles 0, 1, 2 before wrapping.
		if (attackAnimationStyle > 2) {
			attackAnimationStyle = 0;
		}

		_animator.SetFloat("AttackStyle", attackAnimationStyle);
		attackAnimationStyle++;

		_animator.Play("Attack");
	}

	void Animation_Move() {
		if (_animator == null) {
			return;
		}

		_animator.SetFloat("Speed", _controllerVelocity);
	}
}

}
