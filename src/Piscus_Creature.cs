/*
 * Drives one swimming creature through a state machine keyed by PiscusBehaviour, with each state
 * handled by methods named after it, such as Explore_EnterState, CircleTarget_FixedUpdate and
 * AttackJump_Update. Every moving state first sets a waypoint in _movementPosition and then calls
 * UPDATE_MOVEMENT. That call runs obstacle steering and the bound and stuck checks, then moves the
 * kinematic rigidbody along its facing. The usual path runs from Explore finding a player, to
 * CircleTarget filling _attackPoints, to an Attempt_* check launching an attack state, to
 * FinishAttack returning to circling or exploring. All states share _currentTarget, _attackPoints
 * and the _lastAttack cooldown, and damage through Damaged can divert the creature to Flee or Die.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.Events;

using Prinelix;
using Prinelix.Utilities;

/// <summary>
/// Implements IPlayerProximityHandler so the proximity manager it subscribes to in Initialize can
/// report players crossing _engagePlayerDistance; those reports only fire UnityEvents and never
/// change the state.
/// </summary>
public class Piscus_Creature : StateMachine<Piscus_Creature>, IPlayerProximityHandler
{
	/// <summary>
	/// AttackPlayer is the lunge at a player in the water, AttackingPlayer holds a grabbed player
	/// in the mouth, and ApplyDamage enters Die once health reaches zero.
	/// </summary>
	public enum PiscusBehaviour { Idle, Explore, CircleTarget, AttackPlayer, AttackingPlayer, AttackRaft, AttackJump, Flee, Die }
	
	/// <summary>
	/// Only when set can the passive wildlife option strip this creature's attacks; the
	/// hard-difficulty damage bonus applies either way.
	/// </summary>
	[SerializeField]
	private bool _applyDifficulty = false;
	bool _debug = false;
	[SerializeField]
	PiscusBehaviour _debugCurrentState;
	[SerializeField]
	string _debugWaypointType;
	/// <summary>
	/// When assigned before Start, Setup_Position takes this manager's position as home and leaves
	/// BiomeSize at whatever was set through its property.
	/// </summary>
	PiscusManager _manager;

	[PREFAB_PROCESSOR_GetComponent]
	[SerializeField]
	private InteractiveObject _interactiveObject;
	[PREFAB_PROCESSOR_GetComponent]
	[SerializeField]
	private Rigidbody _rigidBody;
	[PREFAB_PROCESSOR_GetComponent]
	[SerializeField]
	private Piscus_Animation _animation;

	/// <summary>
	/// The player being circled or attacked; Explore_EnterState and FinishAttack clear it, and
	/// SEARCH_FOR_PLAYER sets it again.
	/// </summary>
	IPlayer _currentTarget = null;

	/// <summary>
	/// Length of the left and right avoidance casts; the forward cast reaches 1.5 times as far,
	/// truncated to an int, so the default 6 gives 9.
	/// </summary>
	[SerializeField]
	int _avoidanceRayDistance = 6;
	[SerializeField]
	float _avoidanceRayWidth = 1f;
	[Header("AVOIDANCE")]
	[SerializeField]
	LayerMask _avoidanceMask;
	/// <summary>
	/// Grows toward about 30 while no avoidance cast hits and is zeroed on any hit; CircleTarget
	/// only picks ring waypoints once it exceeds one second.
	/// </summary>
	float _timeSinceLastAvoidance = 0f;
	float _lerpedSpeed = 0f;
	float _currentSpeed = 0f;

	[Header("MOVEMENT")]
	[SerializeField]
	float _minSpeed = 3f;
	[SerializeField]
	float _maxSpeed = 10f;
	/// <summary>
	/// ClampToBounds holds every waypoint's height between _minExploreDepth and a ceiling of at
	/// most _maxExploreDepth, so by default between -30 and 0.
	/// </summary>
	[SerializeField]
	float _maxExploreDepth = 0f;
	[SerializeField]
	float _minExploreDepth = -30f;
	/// <summary>
	/// A waypoint counts as reached once closer than this; avoidance sidesteps are placed at twice
	/// this distance ahead.
	/// </summary>
	[SerializeField]
	float _waypointArrivalDist = 2f;
	/// <summary>
	/// Home centre, stored with y set to 0; waypoints are clamped to a circle of BiomeSize around
	/// it and ResetPosition teleports the creature here.
	/// </summary>
	Vector3 _biomePosition;
	float _biomeSize;
	Vector3 _movementPosition;
	float _distanceToMovePos;
	/// <summary>
	/// Stride for explore and return-to-centre waypoints; circle entry and ring waypoints use half
	/// of it, 6 units.
	/// </summary>
	const float _waypointDistance = 12f;

	/// <summary>
	/// The circling radius grows linearly from _circleRadius toward _maxCircleRadius as
	/// _attackPoints go from 0 to 1; with 15 and 30, half-filled points give 22.5.
	/// </summary>
	[Header("BEHAVIOUR")]
	[SerializeField]
	float _circleRadius = 15f;
	[SerializeField]
	float _maxCircleRadius = 30f;
	/// <summary>
	/// Chance, per reached circling waypoint, of a random heading instead of following the ring;
	/// only tried while farther than _circleRadius from the target.
	/// </summary>
	[SerializeField]
	float _randCircleFreq = 0.5f;
	/// <summary>
	/// Seconds the target may stay on land or away from home before circling gives up and flees;
	/// zero or less never gives up.
	/// </summary>
	[SerializeField]
	float _targetOutOfReachTime = -1f;
	/// <summary>
	/// Above zero, seconds of circling before fleeing; at exactly zero SEARCH_FOR_PLAYER never
	/// starts circling; -1 means no limit unless the passive option sets 240.
	/// </summary>
	[SerializeField]
	float _circleTargetTime = -1f;
	[SerializeField]
	bool _avoidRepellent = true;

	float _currentCircleTime = 0f;

	/// <summary>
	/// Search radius for players and the proximity radius reported to the proximity manager; moving
	/// beyond it while fleeing returns the creature to Explore.
	/// </summary>
	[SerializeField]
	float _engagePlayerDistance = 10f;

	[Header("ATTACKING")]
	[SerializeField]
	bool _canAttack = false;
	[SerializeField]
	bool _canAttackRafts = false;
	[SerializeField]
	bool _canAttackJump = false;
	[SerializeField]
	bool _canAttackNudge = false;
	/// <summary>
	/// Set when an in-water or jump attack is launched and cleared in FinishAttack; while set,
	/// ApplyDamage skips its dodge and counterattack.
	/// </summary>
	IPlayer _currentAttackTarget = null;
	[SerializeField]
	float _attackRate = 10f;
	/// <summary>
	/// Scales how fast _attackPoints fill while circling, at 0.01 per second per unit, so the
	/// default 1 needs 100 seconds for a full attack.
	/// </summary>
	[SerializeField]
	float _aggression = 1f;
	/// <summary>
	/// Readiness in 0..1; it raises circling speed and radius, and at 1 CalculateAttack tries a
	/// real attack every tick until one completes.
	/// </summary>
	float _attackPoints = 0f;
	[SerializeField]
	float _normalAttackDamage = 100f;
	[SerializeField]
	float _normalAttackCritDamage = 200f;
	float _attackDamage = 0f;
	float _attackCritDamage = 0f;
	/// <summary>
	/// Chance that a lunge that lands turns into the grab state instead of a plain bite.
	/// </summary>
	[SerializeField]
	float _attackEventChance = 0.3f;
	[SerializeField]
	float _attackRaftForce = 10f;
	/// <summary>
	/// Seconds since the last attack; starting at 100 keeps the cooldown from holding back the
	/// first attack. UPDATE_MOVEMENT only advances it while cooling, so it comes to rest just past
	/// _attackRate.
	/// </summary>
	float _lastAttack = 100f;
	float _lastNudgeAttackTime = 100f;
	[SerializeField]
	Transform _mouthPosition;
	/// <summary>
	/// Point the grabbed player is pinned to during AttackingPlayer, raised along its up axis by
	/// half the player's controller height.
	/// </summary>
	[SerializeField]
	Transform _mouthPlayerPosition;
	float _attackingTimer = 0f;
	float _wayPointStuckTime = 0f;
	float _underTerrainTime = 0f;
	float _targetOutOfReachTimer = 0f;
	float _fleeTimer = 0f;

	[Header("EVENTS")]
	public UnityEvent EnteredTargetProximity;
	public UnityEvent LeftTargetProximity;
	public UnityEvent AttackedPlayer;

	/// <summary>
	/// Records that this creature raised the player's IsBusy count, so unfreezing only undoes a
	/// freeze this creature applied.
	/// </summary>
	bool _playerFreezed = false;
	bool _jumped = false;
	float _jumpTimer = 0f;
	float _outOfBoundsTimer = 0f;
	float _cornerTrapTimer = 0f;

	/// <summary>
	/// The side casts are turned 20 degrees left and right of the facing, around the creature's up
	/// axis.
	/// </summary>
	float _rayRightAngle = 20f;
	float _rayLeftAngle = 20f;
	bool hit_Left = false;
	bool hit_Right = false;
	bool hit_Forward = false;
	bool hit_ForwardUp = false;
	bool selectTurnLeft = false;
	bool selectTurnRight = false;
	float hit_Left_Weight = 0f;
	float hit_Right_Weight = 0f;
	float newInputSteer = 0;

	Vector3 IPlayerProximityHandler.Position { get { return transform.position; } }
	float IPlayerProximityHandler.ProximityDistance { get { return _engagePlayerDistance; } }
	bool IPlayerProximityHandler.InProximity { get; set; }
	void IPlayerProximityHandler.OnEnteredPlayerProximity(PlayerData playerData)
	{
		if (EnteredTargetProximity == null) return;

		EnteredTargetProximity.Invoke();
	}
	void IPlayerProximityHandler.OnLeftPlayerProximity(PlayerData playerData)
	{
		if (LeftTargetProximity == null) return;

		LeftTargetProximity.Invoke();
	}
	//Properties
	public PiscusManager Manager { get { return _manager; } set { _manager = value; } }

	public Piscus_Animation Animation { get { return _animation; } }
	public IPlayer CurrentTarget { get { return _currentTarget; } set { _currentTarget = value; } }
	public float AvoidanceRayWidth { get { return _avoidanceRayWidth; } }
	public float MinSpeed { get { return _minSpeed; } }
	public float MaxSpeed { get { return _maxSpeed; } }
	public float CurrentSpeed { get { return _currentSpeed; } set { _currentSpeed = value; } }
	public Vector3 BiomePosition { get { return _biomePosition; } set { _biomePosition = value; } }
	public float BiomeSize { get { return _biomeSize; } set { _biomeSize = value; } }
	public Vector3 MovementPosition { get { return _movementPosition; } set { _movementPosition = value; } }
	public float CircleRadius { get { return _circleRadius; } }
	public float MaxCircleRadius { get { return _maxCircleRadius; } }
	public bool CanAttack { get { return _canAttack; } }
	public bool CanAttackRafts { get { return _canAttackRafts; } }
	public bool CanAttackJump { get { return _canAttackJump; } }
	public bool CanAttackNudge { get { return _canAttackNudge; } }
	public float EngagePlayerDistance { get { return _engagePlayerDistance; } set { _engagePlayerDistance = value; } }
	public float LastAttack { get { return _lastAttack; } set { _lastAttack = value;  } }

	public event Action Awakened;
	protected virtual void OnAwakened()
	{
		if (Awakened == null)
			return;

		Awakened();
	}
	public event Action Attacked;
	protected virtual void OnAttacked()
	{
		if (Attacked == null)
			return;

		Attacked();
	}
	public event Action AttackedRaft;
	protected virtual void OnAttackedRaft()
	{
		if (AttackedRaft == null)
			return;

		AttackedRaft();
	}
	public event Action Jumped;
	protected virtual void OnJumped()
	{
		if (Jumped == null)
			return;

		Jumped();
	}
	public event Action Landed;
	protected virtual void OnLanded()
	{
		if (Landed == null)
			return;

		Landed();
	}
	
	//MonoBehaviour
	void Awake()
	{
		_rigidBody.isKinematic = true;
	}
	void Start()
	{
		Initialize();
	}
	/// <summary>
	/// Registers with the inspection and proximity managers when they exist, places the creature
	/// and applies option settings before entering Explore, whose first waypoint depends on the
	/// home and BiomeSize set by Setup_Position.
	/// </summary>
	protected virtual void Initialize()
	{
		_rigidBody.isKinematic = true;
		if (Singleton<PiscusInspectionManager>.Instance != null)
			Singleton<PiscusInspectionManager>.Instance.piscuses.Add(this);
		if (PlayerProximityManager.Instance != null) 
			PlayerProximityManager.Instance.Subcribe(this);

		Setup_Position();

		//Options Menu
		SetDifficultyParams();

		CurrentState = PiscusBehaviour.Explore;
	}
	/// <summary>
	/// Damage is rebuilt from the base values on each call, so repeated calls don't stack the
	/// bonus: on hard, 100 and 200 become 120 and 240.
	/// </summary>
	public void SetDifficultyParams()
	{
		_attackDamage = _normalAttackDamage;
		_attackCritDamage = _normalAttackCritDamage;

		if (Options.CustomSettings.Difficulty == GameDifficulty.HARD) {
			//More Damage
			_attackDamage = _normalAttackDamage * 1.20f;
			_attackCritDamage = _normalAttackCritDamage * 1.20f;
		}
		
		if (!_applyDifficulty)
			return;
		
		//Shark Behaviours
		bool _passive = Options.CustomSettings.Wildlife == GameWildlife.PASSIVE;
		// With _canAttack off, CalculateAttack never fills _attackPoints, and ApplyDamage sends
		// the creature fleeing instead of counterattacking.
		if (_passive)
		{
			_canAttack = false;
			_canAttackJump = false;
			_canAttackRafts = false;

			//They will circle on the target for a bit before retreating
			if (_circleTargetTime == -1f)
				_circleTargetTime = 4 * 60; //  4 Minutes

		}
	}
	/// <summary>
	/// Passing destroyed releases a frozen player and clears targets without switching state or
	/// searching for players.
	/// </summary>
	void OnDestroy()
	{
		//Kick player out of attack state
		FinishAttack(false, true);

		if (Singleton<PiscusInspectionManager>.Instance != null)
			Singleton<PiscusInspectionManager>.Instance.piscuses.Remove(this);
		if (PlayerProximityManager.Instance != null)
			PlayerProximityManager.Instance.Unsubscribe(this);

		//Cleaning up Events
		Awakened = null;
		Attacked = null;
		AttackedRaft = null;
		Jumped = null;
		Landed = null;
		AttackedPlayer.RemoveAllListeners();
		AttackedPlayer = null;
	}
	/// <summary>
	/// With a manager, the creature is moved onto it and takes its position as home; without one,
	/// its spawn point becomes home with a fixed 50-unit radius. Either way the home height is
	/// flattened to 0.
	/// </summary>
	public void Setup_Position()
	{
		if(_manager != null)
		{
			//Set the Manager as the creature home
			_biomePosition = new Vector3(_manager.transform.position.x, 0, _manager.transform.position.z);
			transform.position = _manager.transform.position;
		}else
		{
			//Set the creatures Current position as home
			_biomePosition = new Vector3(transform.position.x, 0, transform.position.z);

			//Max Biome Range
			BiomeSize = 50f;
		}
	}

	//Updates
	protected virtual void UPDATE_MOVEMENT(bool checkAvoidance = true)
	{
		// Shared movement step. Avoidance may first overwrite _movementPosition, then the distance
		// to it is refreshed for the bound and stuck checks. The speed is then smoothed and the
		// body turns toward the waypoint, stepping along its own forward axis, so it swims in arcs
		// rather than straight at the waypoint.
		float _deltaTick = FixedTime.TimeStep(this);

		// The cooldown clock only runs while cooling down.
		if (CheckAttackTimer())
			_lastAttack += _deltaTick;

		if (checkAvoidance)
			SteerAvoidance();

		_distanceToMovePos = (transform.position - _movementPosition).magnitude;
		CheckWaypointBounds();
		// CheckWaypointStuck may zero _distanceToMovePos here, and code reading it after this
		// method in the same tick then treats the waypoint as reached.
		CheckWaypointStuck();

		//Slow down if Trapped in Corner
		float _cornerSpeed = Mathf.Lerp(_currentSpeed, 0.2f, Mathf.Clamp01(_cornerTrapTimer));
		// While a corner trap builds, speed is pulled toward 0.2 over up to one second of trap
		// time: at 0.5 seconds and speed 3, Lerp gives 1.6.
		float _trappedSpeed = (_cornerTrapTimer > 0) ? _cornerSpeed : _currentSpeed;

		// Smoothed speed eases toward the target speed at a rate of 2 per second.
		_lerpedSpeed = Mathf.Lerp(_lerpedSpeed, _trappedSpeed, 2f * _deltaTick);

		//Move Turning speed is based on Speed
		float _turnSpeed = 1f + Mathf.Clamp(_lerpedSpeed, _minSpeed, _maxSpeed);
		// Turn rate is 1 plus the smoothed speed clamped to the speed range, 4 to 11 with the
		// defaults, so faster swimming also turns harder.
		Quaternion rot = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(_movementPosition - transform.position), _turnSpeed * _deltaTick);
		_rigidBody.MoveRotation(rot);
		Vector3 heading = transform.forward * _lerpedSpeed * _deltaTick;
		_rigidBody.MovePosition(transform.position + heading);

		_animation.UpdateAnimation(_movementPosition, _lerpedSpeed, _minSpeed, _maxSpeed);
		_animation.UpdateModel(_lerpedSpeed, _turnSpeed);
	}

	//Explore
	protected IEnumerator Explore_EnterState()
	{
		// Exploring starts at minimum speed with no target and a fresh waypoint 12 units out.
		_currentSpeed = _minSpeed;
		_currentTarget = null;
		NewExploreWaypoint(_waypointDistance);
		yield break;
	}
	protected void Explore_FixedUpdate()
	{
		// Skips the whole tick, movement included, while this object's level is still loading.
		if (LevelLoader.IsLoading(this.gameObject)) return;

		_distanceToMovePos = (transform.position - _movementPosition).magnitude;
		if (_distanceToMovePos < _waypointArrivalDist)
			NewExploreWaypoint(_waypointDistance);
		
		SEARCH_FOR_PLAYER();

		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Looks for the closest player within _engagePlayerDistance; with none it asks for Explore. A
	/// player away from home is ignored without a state change; otherwise the player becomes the
	/// target and the creature circles, or flees from shark repellent. It also runs on reached
	/// circling waypoints and after attacks, so it can override FinishAttack's choice.
	/// </summary>
	protected virtual void SEARCH_FOR_PLAYER()
	{
		
		float _distance;
		IPlayer _player = PlayerUtilities.FindClosestPlayer(transform.position, out _distance, _engagePlayerDistance);
		//Check Target validity
		if (BravaNia.IsNullOrDestroyed(_player))
		{
			CurrentState = PiscusBehaviour.Explore;
			return;
		}


		//Check Target AO
		bool _withinArea = (_player.transform.position - _biomePosition).sqrMagnitude < PrinelixMath.Sqr(BiomeSize);
		if (_withinArea == false)
			return;

		_currentTarget = _player;

		// With _circleTargetTime at zero the target is recorded but the state is left as it was.
		if (_circleTargetTime != 0)
		{
			CurrentState = CheckTargetRepellent() ? PiscusBehaviour.Flee : PiscusBehaviour.CircleTarget;
		}
	}

	//Circle Player
	protected virtual IEnumerator CircleTarget_EnterState()
	{
		if(_currentTarget == null)
		{
			CurrentState = PiscusBehaviour.Explore;
			yield break;
		}

		Vector3 _avoidPos = Avoid(new Vector3(_currentTarget.transform.position.x, this.transform.position.y, _currentTarget.transform.position.z), 100f); // Move position X units away from player
		Vector2 _circleClampPos = ClampPositionToCircle(new Vector2(_currentTarget.transform.position.x, _currentTarget.transform.position.z), _maxCircleRadius, new Vector2(_avoidPos.x, _avoidPos.z));  // Clamp avoid position within circle
		Vector3 _dir = new Vector3(_circleClampPos.x, transform.position.y, _circleClampPos.y) - transform.position; // Direction of pos to move around circle
		// A point 100 units away from the target at the creature's depth is pulled onto a 30-unit
		// ring, and the creature steps 6 units toward it. Starting 20 units east of the player,
		// the ring point lies about 30 east, so the waypoint is about 6 units further east.
		_movementPosition = transform.position + _dir.normalized * _waypointDistance * 0.5f;
		_movementPosition = ClampToBounds(_movementPosition, true, true);
		
		if (_debug) _debugWaypointType = "CircleEnter";
		_currentCircleTime = 0f;
		_currentSpeed = _minSpeed;
		yield break;
	}
	/// <summary>
	/// Checks both give-up timers first, re-validates the target and picks the next ring waypoint
	/// only on reaching a waypoint, and lets _attackPoints grow every tick before moving.
	/// </summary>
	protected virtual void CircleTarget_FixedUpdate()
	{
		if (_currentTarget == null) {
			CurrentState = PiscusBehaviour.Explore;
			return;
		}

		if (CirclingTimerExpiry()) {
			//Give Up
			_currentSpeed = _minSpeed;
			CurrentState = PiscusBehaviour.Flee;
			return;
		}

		if (TargetOutOfReach()) {
			//Give Up
			_currentSpeed = _minSpeed;
			CurrentState = PiscusBehaviour.Flee;
			return;
		}

		float _distance = (transform.position - _currentTarget.transform.position).magnitude;
		_distanceToMovePos = (transform.position - _movementPosition).magnitude;
		if(_distanceToMovePos < _waypointArrivalDist)
		{
			// Refreshing the target here can switch to a closer player, or back to Explore when no
			// player is left in range.
			SEARCH_FOR_PLAYER();
			//Check Target
			if (_currentTarget == null)
				return;

			//Check Target Validity
			if(CheckTargetRepellent())
			{
				CurrentState = PiscusBehaviour.Flee;
				return;
			}
			// Speed gains at most 1 above minimum: with speeds 3 and 10, 0.1 attack points give
			// 3.7, and anything from 1/7 up gives 4.
			float _speedWeight = Mathf.Clamp01((_maxSpeed - _minSpeed) * _attackPoints);
			float _speed = _minSpeed + _speedWeight;
			_currentSpeed = Mathf.Clamp(_speed, _minSpeed, _maxSpeed);

			if (_timeSinceLastAvoidance > 1)
			{
				float _radius = _circleRadius + ((_maxCircleRadius - _circleRadius) * _attackPoints);
				Vector3 _forward = transform.forward;
				if (UnityEngine.Random.value < _randCircleFreq && _distance > _circleRadius)
				{
					float _dir = UnityEngine.Random.value < 0.5f ? 1 : -1;
					// The facing is blended 40 percent toward a random direction that may point
					// backward, giving an irregular pass near the target.
					Vector3 _randhead = Vector3.Lerp(_forward, UnityEngine.Random.insideUnitSphere * _dir, 0.4f);
					Vector3 _pos = _currentTarget.transform.position + _randhead * _radius;
					// Blending halfway from just ahead of the creature keeps each new waypoint
					// within easy turning range.
					_movementPosition = Vector3.Lerp(transform.position + transform.forward, _pos, 0.5f);
					_movementPosition = ClampToBounds(_movementPosition, true, true);
					if (_debug) _debugWaypointType = "CircleRandom";
				}
				else
				{
					Vector2 _position = new Vector2(_currentTarget.transform.position.x, _currentTarget.transform.position.z);
					Vector3 _avoidPos = transform.position + _forward * _waypointDistance * 0.5f; // Move position X units away from player
					Vector2 _circleClampPos = new Vector2(_avoidPos.x, _avoidPos.z);
					// The point 6 units ahead is pulled onto the ring only when outside it;
					// inside, the creature keeps going forward until it crosses out and is steered
					// along the rim.
					Vector2 _validCirclePos = ClampPositionToCircle(_position, _radius, _circleClampPos);  // Clamp avoid position within circle
					// Height eases toward the target's by 8 time steps' worth per reached
					// waypoint, not at once.
					float _posY = Mathf.Lerp(_movementPosition.y, _currentTarget.transform.position.y, 8 * FixedTime.TimeStep(this));
					Vector3 _newCirclePosition = new Vector3(_validCirclePos.x, _posY, _validCirclePos.y);
					_movementPosition = Vector3.Lerp(transform.position + transform.forward, _newCirclePosition, 0.5f);
					_movementPosition = ClampToBounds(_movementPosition,true,true);
					if (_debug) _debugWaypointType = "Circle";
				}
			}
			else
			{
				// Within a second of an avoidance hit the creature wanders on a short explore
				// waypoint instead of steering back to the target.
				NewExploreWaypoint(_waypointDistance * 0.5f);
			}
		}
		
		CalculateAttack();

		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Adds one time step per call, so it fires only after _circleTargetTime seconds of circling;
	/// it restarts on firing and in CircleTarget_EnterState.
	/// </summary>
	private bool CirclingTimerExpiry()
	{
		_currentCircleTime += FixedTime.TimeStep(this);

		if (_circleTargetTime > 0 && _currentCircleTime > _circleTargetTime) {
			_currentCircleTime = 0;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Below full points it may only nudge; at full points Attempt_Attacks runs every tick, and the
	/// points stay at 1 until a completed attack resets them in FinishAttack.
	/// </summary>
	private void CalculateAttack()
	{
		if (_canAttack == false)
			return;

		//Set Attack points
		_attackPoints += _aggression * 0.01f * FixedTime.TimeStep(this);
		_attackPoints = Mathf.Clamp01(_attackPoints);
		if (_attackPoints >= 1.0f)
		{
			Attempt_Attacks();
			return;
		}else if(_canAttackNudge)
		{
			Attempt_Player_Attack_Nudge();
		}
	}
	/// <summary>
	/// Picks the attack by where the target is: a lunge in water, ramming the raft when allowed,
	/// otherwise a jump if validated. A player on a raft that can't be rammed falls through to the
	/// jump check.
	/// </summary>
	protected virtual void Attempt_Attacks()
	{
		if (_currentTarget == null)
			return;

		if (_currentTarget.Movement.inWater)
		{
			Attempt_Attack_Player_InWater();
			return;
		}

		//Player is on Raft
		if (_canAttackRafts)
		{
			Transform _platform = _currentTarget.Movement.activePlatform;
			if (_platform != null)
			{
				Attempt_Attack_Raft();
				return;
			}
		}

		//Predict a Jump Attack
		if(_canAttackJump)
		{
			if(Validate_Jump_Attack())
				Attempt_Attack_Jump();
		}
	}
	private void Attempt_Player_Attack_Nudge()
	{
		if (_currentTarget == null)
			return;

		if (_currentTarget.Movement.inWater == false)
			return;

		// Capped at 30 so the counter stops once well past the 10-second gate.
		if (_lastNudgeAttackTime < 30f)
			_lastNudgeAttackTime += FixedTime.TimeStep(this);

		// A nudge needs 10 seconds since the previous nudge and 5 since the last attack, with the
		// target within 2.5 units of the mouth and under 120 degrees off the facing.
		if (_mouthPosition != null && _lastNudgeAttackTime > 10f && _lastAttack > 5f)
		{
			bool InAttackRange = (_mouthPosition.position - _currentTarget.transform.position).magnitude < 2.5f && Vector3.Angle(transform.forward, _currentTarget.transform.position - transform.position) < 120f;

			if (InAttackRange)
			{
				_animation.Animation_Damage(_currentTarget.transform.position);

				Vector3 _moveForce = _currentTarget.transform.position - _mouthPosition.position;
				_currentTarget.Movement.AddVelocity(_moveForce, 12 * 0.5f);
				// A nudge deals a fifth of bite damage, 20 with the normal 100.
				_currentTarget.Statistics.ApplyDamage(_attackDamage * 0.2f, transform.position, "Shark Nudge");
				_lastNudgeAttackTime = 0f;
			}
		}
	}
	/// <summary>
	/// Lunges only when off cooldown, when the player's position one second ahead lies at or below
	/// y 0, and when the target is within 100 degrees of the facing. A sphere cast to that future
	/// position must also meet nothing but the target or the creature itself.
	/// </summary>
	public void Attempt_Attack_Player_InWater(bool retaliation = false)
	{
		if (_currentTarget == null)
			return;

		if (CheckAttackTimer())
			return;

		Vector3 _playerVelocity = _currentTarget.Movement.CharacterController.velocity;
		Vector3 _targetFuture = _currentTarget.transform.position + _playerVelocity;

		//Check target height
		if (_targetFuture.y > 0)
			return;

		//FOV
		float _angle = Vector3.Angle(transform.forward, _currentTarget.transform.position - transform.position);
		if (_angle > 100f)
			return;

		//Avoid hitting Geometry while targeting future position
		bool _clearPath = true;
		RaycastHit _hit;
		Vector3 _rayHeading = _targetFuture - transform.position;
		if (Physics.SphereCast(transform.position, _avoidanceRayWidth, _rayHeading, out _hit, _rayHeading.magnitude, _avoidanceMask, QueryTriggerInteraction.Ignore)) {
			//Cast is blocked by something other than self or player
			if (_hit.collider.gameObject.transform != _currentTarget.transform && _hit.collider.gameObject.transform != transform)
				_clearPath = false;
		}

		if (_clearPath)
		{
			_currentAttackTarget = _currentTarget;
			CurrentState = PiscusBehaviour.AttackPlayer;
		}
	}

	//Attack Player
	protected IEnumerator AttackPlayer_EnterState()
	{
		// Aims at the player's position one second ahead, clamped to home and depth, and fires
		// AttackedPlayer.
		if (_currentTarget == null) {
			FinishAttack(completedAttack: false);
			yield break;
		}

		if(AttackedPlayer != null)
			AttackedPlayer.Invoke();

		Vector3 playerVelocity = _currentTarget.Movement.CharacterController.velocity;
		_movementPosition = _currentTarget.transform.position + playerVelocity;
		_movementPosition = ClampToBounds(_movementPosition, false, true);

		if (_debug) _debugWaypointType = "AttackPlayerEnter";
		yield break;
	}
	protected void AttackPlayer_FixedUpdate()
	{
		if (_currentTarget == null)
		{
			FinishAttack(completedAttack: false);
			return;
		}

		//show bite teeth
		if ((_mouthPosition.position - _currentTarget.transform.position).magnitude < 4.5f)
			_animation.Animation_Bite();

		float _playerSpeed = _currentTarget.Movement.CharacterController.velocity.magnitude;

		// Adding the non-negative player speed and clamping leaves the lunge at _maxSpeed whenever
		// that is not below _minSpeed.
		_currentSpeed = _maxSpeed + _playerSpeed;
		_currentSpeed = Mathf.Clamp(_currentSpeed, _minSpeed, _maxSpeed);

		_distanceToMovePos = (transform.position - _movementPosition).magnitude;
		if (_distanceToMovePos < _waypointArrivalDist)
		{
			//In Range to Attack?
			bool InAttackRange = (_mouthPosition.position - _currentTarget.transform.position).magnitude < 3 && Vector3.Angle(transform.forward, _currentTarget.transform.position - transform.position) < 90f;
			if (InAttackRange)
			{
				// With the default 0.3, about three landed lunges in ten become grabs, the rest
				// bites with push strength 6.
				if(UnityEngine.Random.value < _attackEventChance)
				{
					CurrentState = PiscusBehaviour.AttackingPlayer;
				}else
				{
					Attack_Player_Bite(12f * 0.5f);
				}
				return;
			}
			else
			{
				FinishAttack(completedAttack: false);
			}
		}
		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Moving on to AttackingPlayer continues the same attack, so only other exits end it here.
	/// </summary>
	protected IEnumerator AttackPlayer_ExitState()
	{
		//ClearAttackedPlayer
		if (!CurrentState.Equals(PiscusBehaviour.AttackingPlayer))
			FinishAttack(completedAttack: false);

		yield break;
	}
	/// <summary>
	/// Damages the target and pushes it away from the body, raises Attacked, and completes the
	/// attack, which restarts the cooldown and empties _attackPoints.
	/// </summary>
	private void Attack_Player_Bite(float force = 6)
	{
		if(_currentTarget == null)
		{
			FinishAttack(completedAttack: false);
			return;
		}

		_currentTarget.Statistics.ApplyDamage(_attackDamage, transform.position, "Shark Bite");
		
		//Push player away
		Vector3 _moveForce = _currentTarget.transform.position - transform.position;
		_currentTarget.Movement.AddVelocity(_moveForce, force);

		OnAttacked();
		FinishAttack(completedAttack: true);
	}

	/// <summary>
	/// The grab freezes the player's movement and mouse look, applies bleeding and crit damage at
	/// once, then heads off on an explore waypoint holding the player.
	/// </summary>
	protected IEnumerator AttackingPlayer_EnterState() {
		if (_currentTarget == null)
		{
			FinishAttack(completedAttack: false);
			yield break;
		}

		if(AttackedPlayer != null)
			AttackedPlayer.Invoke();
		FreezePlayerControls(true);

		_animation.Animation_Attacking();
		_currentTarget.Statistics.ApplyStatusEffect(StatusEffect.BLEEDING);
		_currentTarget.Statistics.ApplyDamage(_attackCritDamage, transform.position, "Shark Bite");

		NewExploreWaypoint(_waypointDistance);

		OnAttacked();

		yield break;
	}
	protected void AttackingPlayer_FixedUpdate()
	{
		if (_currentTarget == null) {
			FinishAttack(completedAttack: false);
			return;
		}

		//Update Player Position
		_currentTarget.transform.position = _mouthPlayerPosition.position + (_mouthPlayerPosition.up * (_currentTarget.Movement.CharacterController.height/2f));
		_currentTarget.transform.rotation = _mouthPlayerPosition.transform.rotation;

		_currentSpeed = _minSpeed;
		_distanceToMovePos = (transform.position - _movementPosition).magnitude;

		//Patrol waypoint
		if (_distanceToMovePos < _waypointArrivalDist)
			NewExploreWaypoint(_waypointDistance);

		_attackingTimer += FixedTime.TimeStep(this);
		// After more than 5 seconds the player is pushed away and the attack completes, which
		// thaws the controls.
		if (_attackingTimer > 5f)
		{
			//Bite the player
			_attackingTimer = 0;
			//Push player away
			Vector3 _moveForce = _currentTarget.transform.position - transform.position;
			_currentTarget.Movement.AddVelocity(_moveForce, 12 * 0.5f);
			FinishAttack(completedAttack: true);
		}

		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Leaving the grab by any route runs FinishAttack, which undoes the freeze while the target is
	/// still set.
	/// </summary>
	protected IEnumerator AttackingPlayer_ExitState()
	{
		FinishAttack(completedAttack: false);
		yield break;
	}
	/// <summary>
	/// Freezing adds one to the player's IsBusy count and disables mouse look; unfreezing only
	/// reverses this after this creature froze the player.
	/// </summary>
	private void FreezePlayerControls(bool freeze)
	{
		if (_currentTarget == null)
			return;

		if (freeze)
		{
			_playerFreezed = true;
			if (_currentTarget.Movement)
			{
				_currentTarget.Movement.IsBusy++;
				_currentTarget.PlayerCamera.MouseLook.enabled = false;
			}
		}
		else if(_playerFreezed)
		{
			_playerFreezed = false;
			if (_currentTarget.Movement)
			{
				_currentTarget.Movement.IsBusy--;
				_currentTarget.PlayerCamera.MouseLook.enabled = true;
			}
		}
	}

	//Attack Raft
	protected IEnumerator AttackRaft_EnterState()
	{
		// Aims at the raft's position one second ahead from its rigidbody velocity, or at its
		// current position, with a warning, when it has none.
		if (_currentTarget == null) {
			FinishAttack(completedAttack: false);
			yield break;
		}

		Transform _platform = _currentTarget.Movement.activePlatform;
		if (_platform == null)
		{
			FinishAttack(completedAttack: false);
			yield break;
		}

		if (AttackedPlayer != null)
			AttackedPlayer.Invoke();

		//Try harder to hit the raft and stunt it
		Vector3 _platformsVelocity = Vector3.zero;
		if (_platform.GetComponent<Rigidbody>())
			_platformsVelocity = _platform.GetComponent<Rigidbody>().velocity;
		else
			Debug.LogWarning("Piscus_Creature :: No Rigidbody found on Raft target");

		_movementPosition = _platform.transform.position + _platformsVelocity;
		_movementPosition = ClampToBounds(_movementPosition, true, true);

		if (_debug) _debugWaypointType = "AttackRaftEnter";
		yield break;
	}
	/// <summary>
	/// Swims at full speed at the raft, and on reaching the waypoint applies an impulse at the
	/// mouth if within 3 units; the attack ends either way. With force 10 the impulse is 10 along
	/// the facing plus 2 upward.
	/// </summary>
	protected void AttackRaft_FixedUpdate()
	{
		if (_currentTarget == null) {
			FinishAttack(completedAttack: false);
			return;
		}

		Transform _platform = _currentTarget.Movement.activePlatform;
		if (_platform == null)
		{
			FinishAttack(completedAttack: false);
			return;
		}

		_currentSpeed = _maxSpeed;

		if ((_mouthPosition.position - _platform.transform.position).magnitude < 5.0f)
			_animation.Animation_Bite();

		_distanceToMovePos = (transform.position - _movementPosition).magnitude;

		if (_distanceToMovePos < _waypointArrivalDist)
		{
			if ((_mouthPosition.position - _platform.transform.position).magnitude < 3.0f)
			{
				//In Range to Attack?
				if (_platform.GetComponent<Rigidbody>()) {
					_platform.GetComponent<Rigidbody>().AddForceAtPosition(transform.forward * _attackRaftForce + Vector3.up * 2, _mouthPosition.position, ForceMode.Impulse);
				}

				OnAttackedRaft();
				// A hit restarts the cooldown but leaves _attackPoints full, so another attack
				// follows once the cooldown ends.
				_lastAttack = 0f;
			}
			
			FinishAttack(completedAttack: false);
		}

		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Rams only rafts at or below height 5, from at least 3 units beneath, with no terrain between
	/// and nothing within 3 units below the creature. When the depth or terrain condition fails, it
	/// circles the raft from below instead.
	/// </summary>
	public void Attempt_Attack_Raft()
	{
		//Check Timer
		if (CheckAttackTimer())
			return;

		//Check if target is ON_RAFT
		Transform _platform = _currentTarget.Movement.activePlatform;
		if (_platform == null)
			return;

		//Check Raft Height
		if (_platform.transform.position.y > 5)
			return;

		//Check angle
		bool _attack = base.transform.position.y < _platform.transform.position.y - 3f;

		//Only attack raft when in open water
		RaycastHit _hit;
		Vector3 _rayHeadingCheck = _platform.position - transform.position;
		if (Physics.SphereCast(transform.position, _avoidanceRayWidth, _rayHeadingCheck, out _hit, _rayHeadingCheck.magnitude, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore)) {
			if (_hit.collider) {
				_attack = false;
			}
		}

		//Check Ocean Height
		RaycastHit _hitDown;
		if (Physics.SphereCast(transform.position, _avoidanceRayWidth, -transform.up, out _hitDown, 3, _avoidanceMask, QueryTriggerInteraction.Ignore)) {
			//Something is under this position close by
			//Skip the Attack
			return;
		}

		if (_attack)
		{
			CurrentState = PiscusBehaviour.AttackRaft;
		}else
		{
			_distanceToMovePos = (transform.position - _movementPosition).magnitude;

			if (_distanceToMovePos < _waypointArrivalDist)
			{
				//Circle Raft
				Vector3 _avoidPos = transform.position + transform.forward * _waypointDistance; // Move position X units away from player
				Vector2 _circleClampPos = ClampPositionToCircle(new Vector2(_platform.transform.position.x, _platform.transform.position.z), _maxCircleRadius, new Vector2(_avoidPos.x, _avoidPos.z));  // Clamp avoid position within circle
				_movementPosition = new Vector3(_circleClampPos.x, _platform.transform.position.y - 5, _circleClampPos.y);
				_movementPosition = ClampToBounds(_movementPosition, true, true);

				if (_debug) _debugWaypointType = "AttackRaftPrep";
			}
		}
	}

	//Attack Jump
	private bool Validate_Jump_Attack()
	{
		//Check Time
		if (CheckAttackTimer())
			return false;

		//Check Target
		if (_currentTarget == null)
			return false;

		//Check Target Height
		float _validHeight = 4f;
		// The target must be at most 4 units high, and terrain tagged "Terrain" within 8 units
		// below the water line under the target rules the jump out.
		if (_currentTarget.transform.position.y > _validHeight)
			return false;

		//Check Terrain Height
		RaycastHit _hit;
		Vector3 _downPosition = new Vector3(_currentTarget.transform.position.x, 0, _currentTarget.transform.position.z);
		if (Physics.Raycast(_downPosition, Vector3.down, out _hit, 8, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore))
		{
			if (_hit.collider && _hit.collider.gameObject.tag == "Terrain")
				return false;
		}

		return true;
	}
	/// <summary>
	/// First keeps circling ahead on the max-radius ring, easing depth toward -6.5. It then
	/// launches only with horizontal distance outside 0.2 to 0.5 of _circleRadius (3 to 7.5 units
	/// at 15), depth between -8 and -1, and no terrain on the path to the jump point.
	/// </summary>
	public void Attempt_Attack_Jump()
	{
		//Check Time
		if (CheckAttackTimer())
			return;

		//Check Target
		if (_currentTarget == null)
			return;

        //Update Movement Position
        Vector3 _avoidPos = transform.position + transform.forward * _waypointDistance; // Move position X units away from player
		Vector2 _circleClampPos = ClampPositionToCircle(new Vector2(_currentTarget.transform.position.x, _currentTarget.transform.position.z), _maxCircleRadius, new Vector2(_avoidPos.x, _avoidPos.z));  // Clamp avoid position within circle
        float _attackHeight = Mathf.Lerp(_movementPosition.y, -6.5f, 8 * FixedTime.TimeStep(this));
        _movementPosition = new Vector3(_circleClampPos.x, _attackHeight, _circleClampPos.y);
        _movementPosition = ClampToBounds(_movementPosition, true, true);
        if (_debug) _debugWaypointType = "JumpAttackPrep";

        //Check distance
        Vector3 _targetDirection = new Vector3(_currentTarget.transform.position.x, 0, _currentTarget.transform.position.z);
		Vector3 _direction = new Vector3(transform.position.x, 0, transform.position.z);
		var _dist = Vector3.Distance(_targetDirection, _direction);
		if (_dist < _circleRadius * 0.5f && _dist > _circleRadius * 0.2f)
			return;

		//Check Vertical height for valid jump attack
		if (transform.position.y < -8)
			return;
		if (transform.position.y > -1)
			return;

        //Validate plausible Jump
        RaycastHit _hitJump;
		Vector3 _jumpTarget = NewJumpWaypoint() - transform.position;
		if (Physics.SphereCast(transform.position, _avoidanceRayWidth, _jumpTarget, out _hitJump, _jumpTarget.magnitude, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore)) {
			if (_hitJump.collider) {
				return;
			}
		}

		_currentAttackTarget = _currentTarget;
		CurrentState = PiscusBehaviour.AttackJump;
	}
	protected IEnumerator AttackJump_EnterState()
	{
		_jumped = false;
		_jumpTimer = 0f;
		_movementPosition = NewJumpWaypoint();

		if(_debug) _debugWaypointType = "JumpAttack";

		if(AttackedPlayer != null)
			AttackedPlayer.Invoke();

		yield break;
	}
	/// <summary>
	/// Rises toward the jump point at double speed without obstacle steering, then raises Jumped
	/// and aims one unit above the target. After the leap, each reached waypoint aims 10 units
	/// ahead at depth -10, biting if within 2 units of the mouth. Falling below y 0, or 10 seconds,
	/// ends the attack.
	/// </summary>
	protected void AttackJump_Update()
	{
		_jumpTimer += FixedTime.TimeStep(this);
		if(_jumpTimer > 10)
		{
			FinishAttack(completedAttack: false);
			return;
		}

		_currentSpeed = _maxSpeed * 2; //Quickly dive below
		UPDATE_MOVEMENT(false);

		float _dist = (_currentTarget.transform.position - _mouthPosition.transform.position).magnitude;
		if (_dist < 5.5f)
			_animation.Animation_Attacking();
		
		if (!_jumped)
		{
			// Uses the distance UPDATE_MOVEMENT computed this tick, including a zero forced by the
			// stuck check.
			if (_distanceToMovePos < _waypointArrivalDist)
			{
				_jumped = true;
				OnJumped();
				_movementPosition = _currentTarget.transform.position + (Vector3.up * 1f);

				if (_debug) _debugWaypointType = "JumpAttackPlayer";
			}
			return;
		}
		else
		{
			if (_distanceToMovePos < _waypointArrivalDist)
			{
				_movementPosition = NewJumpLandWaypoint();
				if (_debug) _debugWaypointType = "JumpAttackLand";
				if (_dist < 2.0f)
				{
					_animation.Animation_Attacking();
					Attack_Player_Bite(10f);
					return;
				}
			}

			// Ending on re-entering the water restarts the cooldown but leaves _attackPoints, then
			// raises Landed.
			if (transform.position.y < 0) {
				_lastAttack = 0f;
				FinishAttack(completedAttack: false);
				OnLanded();
			}
		}
	}
	private Vector3 NewJumpLandWaypoint()
	{
		Vector3 _landPos = transform.position + transform.forward * 10;
		_landPos.y = -10;

		return _landPos;
	}
	/// <summary>
	/// Horizontal midpoint between creature and target at y 2: creature at (0,-5,0) and target at
	/// (10,0,0) give (5,2,0).
	/// </summary>
	private Vector3 NewJumpWaypoint()
	{
		Vector3 _position = new Vector3(_currentTarget.transform.position.x, 0, _currentTarget.transform.position.z);
		Vector3 _direction = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 _playerTargetPos = Vector3.Lerp(_position, _direction, 0.5f) + Vector3.up * 2f;

		return _playerTargetPos;
	}

	//Finish Attack
	private void FinishAttack(bool completedAttack = false, bool destroyed = false)
	{
		// Any ending unfreezes the player, resets the attack animation and sets full speed. The
		// next state is picked from the target before both targets are cleared, and the search
		// that follows may find a player again and override it. When destroyed, state and search
		// are left alone.
		if (completedAttack)
		{
			_lastAttack = 0f;
			_attackPoints = 0f;
		}
		FreezePlayerControls(false);
		_animation.Animation_Attack_Complete();
		_currentSpeed = _maxSpeed;
		if(!destroyed)
			CurrentState = (_currentTarget == null) ? PiscusBehaviour.Explore : PiscusBehaviour.CircleTarget;
		if (_currentTarget != null)
		{
			if (completedAttack)
			{
				// After a completed attack the creature swims 6 units straight ahead, away from
				// the player.
				_movementPosition = transform.position + transform.forward * 6f;
				_movementPosition = ClampToBounds(_movementPosition, true, true);

				if (_debug) _debugWaypointType = "FinishAttack";
			}
		}
		_currentAttackTarget = null;
		_currentTarget = null;
		
		//Check for players:
		if (!destroyed)
			SEARCH_FOR_PLAYER();
	}

	//Flee
	protected IEnumerator Flee_EnterState()
	{
		// Flees 6 units away from the target with sideways jitter whose bound is a random whole
		// number from 1 to 5.
		if(_currentTarget == null)
		{
			CurrentState = PiscusBehaviour.Explore;
			yield break;
		}
		_movementPosition = Avoid(_currentTarget.transform.position, 6f,UnityEngine.Random.Range(1, 6));
		_movementPosition = ClampToBounds(_movementPosition, true, true);
		_fleeTimer = 0;

		if (_debug) _debugWaypointType = "EnterFleeAvoid";
	}
	protected void Flee_FixedUpdate()
	{
		_fleeTimer += FixedTime.TimeStep(this);
		// Fleeing lasts at most 30 seconds, and ends sooner once the target is farther than
		// _engagePlayerDistance.
		if (_fleeTimer > 30)
		{
			_fleeTimer = 0;
			CurrentState = PiscusBehaviour.Explore;
			return;
		}

		if (_currentTarget == null)
		{
			CurrentState = PiscusBehaviour.Explore;
			return;
		}
		_distanceToMovePos = (transform.position - _movementPosition).magnitude;
		if (_distanceToMovePos < _waypointArrivalDist)
		{
			_movementPosition = Avoid(_currentTarget.transform.position,6f,UnityEngine.Random.Range(1,6));
			_movementPosition = ClampToBounds(_movementPosition, true, true);

			if (_debug) _debugWaypointType = "FleeAvoid";
		}
		if((transform.position - _currentTarget.transform.position).magnitude > _engagePlayerDistance)
		{
			CurrentState = PiscusBehaviour.Explore;
		}


		UPDATE_MOVEMENT();
	}
	/// <summary>
	/// Empty hook for subclasses, called when the death state begins.
	/// </summary>
	protected virtual void Die()
	{
	
	}
	public IEnumerator Die_EnterState()
	{
		Animation.AnimatorController.SetTrigger("Dead");
		Die();
		yield return new WaitForSeconds(4);
		IDisintegratable disintegratable = _interactiveObject as IDisintegratable;
		if (!BravaNia.IsNullOrDestroyed(disintegratable))
			disintegratable.Disintegrate();
		else
			_interactiveObject.Destroy();
	}

	//Abilities
	public void Damaged(IBase sender, IBaseActionEventData data)
	{
		// Health is lowered before ApplyDamage runs, since ApplyDamage reads HealthPoints to
		// decide on death.
		_interactiveObject.HealthPoints -= data.Value;
		ApplyDamage(data.Value);
	}
	/// <summary>
	/// Dies at zero health; otherwise reacts only with a target and no attack under way. It dodges
	/// away, then an attacker has a one-in-two chance of an immediate lunge with points forced to
	/// 1, while a non-attacker flees.
	/// </summary>
	public virtual void ApplyDamage(float damageTaken)
	{
		if (_currentTarget != null)
			_animation.Animation_Damage(_currentTarget.transform.position);
		
		//Is Dead
		if (_interactiveObject.HealthPoints <= 0)
		{
			CurrentState = PiscusBehaviour.Die;
			return;
		}

		if (_currentTarget == null) return;

		if (_currentAttackTarget != null)
			return;

		//Normal Shark can only attack players that are OnWater or JumpAttack
		//Interrupt Avoid
		Damage_Avoid();

		if (_canAttack)
		{
			// The lunge still honours the current cooldown because _lastAttack is set to
			// _attackRate only afterward; being equal, not below, ends any cooldown for later
			// tries.
			bool _rand = UnityEngine.Random.value < 0.5f; // Cant attack underwater if player is running below
			if (_rand)
			{
				//Attack Player
				_attackPoints = 1;
				Attempt_Attack_Player_InWater(true);
			}
			//Cool down
			_lastAttack = _attackRate;
			//Rev up Attack
			_attackPoints += _aggression * 0.05f;
			// Each hit also adds 0.05 per unit of aggression, kept in 0..1.
			_attackPoints = Mathf.Clamp01(_attackPoints);
			return;
		}

		//Flee
		CurrentState = PiscusBehaviour.Flee;
	}
	protected virtual void Damage_Avoid()
	{
		_currentSpeed = _maxSpeed;
		// Dashes 10 units away from where the target will be a second from now, with up to one
		// unit of sideways jitter.
		_movementPosition = Avoid(_currentTarget.transform.position + _currentTarget.Movement.CharacterController.velocity, 10, 1);
		_movementPosition = ClampToBounds(_movementPosition, true, true);

		if (_debug) _debugWaypointType = "DamageAvoid";
	}
	private bool CheckTargetRepellent()
	{
		if (_avoidRepellent && _currentTarget != null)
		{
			return _currentTarget.Statistics.HasStatusEffect(StatusEffect.SHARK_REPELLENT);
		}
		return false;
	}

	//Collision Prevention
	private void CheckWaypointBounds()
	{
		// Beyond BiomeSize from the height-0 home, measured in 3D, each reached waypoint points 12
		// units back toward it; more than 10 seconds outside teleports the creature home.
		float _dist = (transform.position - _biomePosition).magnitude;
		bool _reached_boundary = _dist > _biomeSize;
		if (_reached_boundary)
		{
			_outOfBoundsTimer += FixedTime.TimeStep(this);
			if (_distanceToMovePos < _waypointArrivalDist)
			{
				Vector3 _dir = (_biomePosition - transform.position).normalized;
				_movementPosition = transform.position + _dir * _waypointDistance;
				_movementPosition = ClampToBounds(_movementPosition, true, true);

				if (_debug) _debugWaypointType = "BiomeCenterDirection";
			}
		}
		else
		{
			_outOfBoundsTimer = 0f;
		}


		//Safety measure - if object gets stuck out of bounds for too long
		if (_outOfBoundsTimer > 10) {
			ResetPosition();
		}
	}
	/// <summary>
	/// Home sits at height 0, so the creature reappears there and picks a fresh explore waypoint.
	/// </summary>
	private void ResetPosition()
	{
		transform.position = _biomePosition;
		NewExploreWaypoint(_waypointDistance);
	}
	private void CheckWaypointStuck()
	{
		// Counts time within 5 units of the current waypoint; after 10 seconds the distance is
		// forced to zero so the waypoint counts as reached.
		if (_distanceToMovePos < 5)
		{
			_wayPointStuckTime += FixedTime.TimeStep(this);
		}
		else
		{
			_wayPointStuckTime = 0;
		}

		if (_wayPointStuckTime > 10)
		{
			_wayPointStuckTime = 0;
			// Most states recompute this distance at the start of their next tick, so the zero is
			// seen by code running after UPDATE_MOVEMENT in the same tick, as in
			// AttackJump_Update.
			_distanceToMovePos = 0;
		}
	}
	/// <summary>
	/// True means still cooling down and not allowed to attack.
	/// </summary>
	public bool CheckAttackTimer()
	{
		if (_lastAttack < _attackRate)
			return true;
		return false;
	}
	/// <summary>
	/// Sphere casts from just below the centre look left, right and ahead, and a downward ray from
	/// 20 units up detects terrain overhead. Any cast hit replaces _movementPosition with a short
	/// sidestep; being caught between two hits locks a turn direction, and long stays under terrain
	/// reset the creature.
	/// </summary>
	private void SteerAvoidance()
	{
		//Based on Character Avoidance
		Vector3 _forward = transform.forward;
		Vector3 _raycastPoint = transform.position + (-transform.up * 0.2f);
		int _rayDist = (int)(_avoidanceRayDistance * 1.5f);

		RaycastHit _rayLeftHit;
		if (Physics.SphereCast(_raycastPoint, _avoidanceRayWidth, Quaternion.AngleAxis(-_rayLeftAngle, transform.up) * _forward, out _rayLeftHit, _avoidanceRayDistance, _avoidanceMask, QueryTriggerInteraction.Ignore))
		{
			// Nearer hits weigh more, 1 at contact down to 0.05 at full range, so a hit 3 units
			// along a 6-unit cast weighs 0.525.
			hit_Left_Weight = Mathf.Lerp(1f, 0.05f, _rayLeftHit.distance / _avoidanceRayDistance);
			hit_Left = true;
		}
		else
		{
			hit_Left_Weight = 0;
			hit_Left = false;
		}

		RaycastHit _rayRightHit;
		if (Physics.SphereCast(_raycastPoint, _avoidanceRayWidth, Quaternion.AngleAxis(_rayRightAngle, transform.up) * _forward, out _rayRightHit, _avoidanceRayDistance, _avoidanceMask, QueryTriggerInteraction.Ignore))
		{
			hit_Right_Weight = Mathf.Lerp(1f, 0.05f, _rayRightHit.distance / _avoidanceRayDistance);
			hit_Right = true;
		}
		else
		{
			hit_Right_Weight = 0;
			hit_Right = false;
		}

		RaycastHit _rayForwardHit;
		if (Physics.SphereCast(_raycastPoint, _avoidanceRayWidth, _forward, out _rayForwardHit, _rayDist, _avoidanceMask, QueryTriggerInteraction.Ignore)) {
			hit_Forward = true;
		} else {
			hit_Forward = false;
		}

		if (_timeSinceLastAvoidance < 30) {
			_timeSinceLastAvoidance += FixedTime.TimeStep(this);
		}

		RaycastHit _hitDown;
		// A hit means terrain lies within 20 units above the cast point.
		if (Physics.Raycast(_raycastPoint + Vector3.up * 20f,-Vector3.up, out _hitDown, 20, 1 << Layers.TERRAIN, QueryTriggerInteraction.Ignore)) {
			_underTerrainTime += FixedTime.TimeStep(this);
		}
		else if (hit_Left == false && hit_Right == false && hit_Forward == false)
		{
			_underTerrainTime = 0f;
		}

		// After 5 seconds under terrain, steering stops and the corner trap clears; after 60 the
		// creature is sent home.
		if (_underTerrainTime > 5)
		{
			_cornerTrapTimer = 0;
			if (_underTerrainTime > 60)
			{
				_underTerrainTime = 0;
				ResetPosition();
			}
			return;
		}

		if (hit_Left && hit_Right)
		{
			_cornerTrapTimer += FixedTime.TimeStep(this);
			// After half a second blocked on both sides, the turn direction is locked away from
			// the heavier hit until the corner clears.
			if (_cornerTrapTimer > 0.5f && selectTurnLeft == false && selectTurnRight == false)
			{
				if(hit_Left_Weight > hit_Right_Weight)
				{
					selectTurnRight = true;
				}else
				{
					selectTurnLeft = true;
				}
			}
		}else if(_cornerTrapTimer > 0)
		{
			//Corner is Clear
			_cornerTrapTimer -= FixedTime.TimeStep(this);
		}

		//No Trap / Turn
		if ((hit_Left == false && hit_Right == false) || _cornerTrapTimer <= 0.1f)
		{
			// The lock is released once both sides are clear or the trap timer has decayed to 0.1.
			selectTurnLeft = false;
			selectTurnRight = false;
		}

		if (hit_Left || hit_Right || hit_Forward)
		{
			//Reset Avoidance timer
			_timeSinceLastAvoidance = 0f;

			// Left weight minus right weight, so a nearer obstacle on the left pushes the waypoint
			// right: weights 0.8 and 0.2 give 0.6.
			newInputSteer = hit_Left_Weight - hit_Right_Weight;

			if (selectTurnRight)
			{
				// While locked, both weights add together so the two side hits push the same way.
				newInputSteer = hit_Left_Weight + hit_Right_Weight;
			}else if(selectTurnLeft)
			{
				newInputSteer = -(hit_Left_Weight + hit_Right_Weight);
			}

			newInputSteer = Mathf.Clamp(newInputSteer, -1, 1);
			//Set Avoidance position
			float _avoidDist = _waypointArrivalDist * 2f;
			Vector3 _newForward = _forward * _avoidDist;
			Vector3 _newRight = transform.right * _avoidDist * newInputSteer;
			// The sidestep lies 4 units ahead, twice the 2-unit arrival distance, plus up to 4
			// units sideways at the current depth: 2.4 units right for a steer of 0.6.
			_movementPosition = transform.position + _newForward + _newRight;
			_movementPosition.y = transform.position.y;
			if (hit_Forward)
			{
				//Force the fish to go up if object is in the way
				_movementPosition += transform.up;
				
				if (_debug) UnityEngine.Debug.DrawRay(_raycastPoint, _forward * _rayDist + transform.up, Color.yellow);
			}
			// Avoidance waypoints skip the home-circle clamp but keep the depth clamp.
			_movementPosition = ClampToBounds(_movementPosition, true, false);

			if (_debug) _debugWaypointType = "Avoid";
		}

		if (_debug)
		{
			_debugCurrentState = (PiscusBehaviour)CurrentState;
			UnityEngine.Debug.DrawRay(transform.position, _movementPosition - transform.position, Color.green);
			UnityEngine.Debug.DrawRay(transform.position, _biomePosition - transform.position, Color.red);

			if (hit_Left)
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, Quaternion.AngleAxis(-_rayLeftAngle, transform.up) * _forward * _avoidanceRayDistance, Color.red);
			}
			else
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, Quaternion.AngleAxis(-_rayLeftAngle, transform.up) * _forward * _avoidanceRayDistance, Color.white);
			}

			if (hit_Right)
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, Quaternion.AngleAxis(_rayRightAngle, transform.up) * _forward * _avoidanceRayDistance, Color.red);
			}
			else
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, Quaternion.AngleAxis(_rayRightAngle, transform.up) * _forward * _avoidanceRayDistance, Color.white);
			}

			if (hit_Forward)
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, _forward * _rayDist, Color.red);
			}
			else
			{
				UnityEngine.Debug.DrawRay(_raycastPoint, Quaternion.AngleAxis(0, transform.up) * _forward * _rayDist, Color.green);
			}
		}
	}
	/// <summary>
	/// Returns a point dist units straight away from targetPos plus a random offset of up to zigzag
	/// along the creature's right axis; exactly on targetPos, the away direction normalizes to zero
	/// and only the offset remains.
	/// </summary>
	public Vector3 Avoid(Vector3 targetPos, float dist = 6, float zigzag = 1f)
	{
		Vector3 _dir = transform.position - targetPos;
		Vector3 _newPos = transform.position + (_dir.normalized * dist) + (transform.right * UnityEngine.Random.Range(-zigzag, zigzag));
		return _newPos;
	}
	private void NewExploreWaypoint(float dist = 12)
	{
		//Biome Center Pull
		float _dir = UnityEngine.Random.value < 0.5f ? 1 : -1;
		// The facing is blended 40 percent toward a random direction, so exploring tends forward
		// but drifts, before the point is pulled inside the home circle and depth-clamped.
		Vector3 _randhead = Vector3.Lerp(transform.forward, UnityEngine.Random.insideUnitSphere * _dir, 0.4f);
		Vector3 _pos = transform.position + _randhead * dist;
		
		//Clamp to Bounds
		Vector2 circlePos = new Vector2(_biomePosition.x, _biomePosition.z);
		Vector2 checkPos = new Vector2(_pos.x, _pos.z);
		Vector2 _validCirclePos = ClampPositionToCircle(circlePos, BiomeSize, checkPos);  // Clamp avoid position within circle

		_movementPosition = new Vector3(_validCirclePos.x, _pos.y, _validCirclePos.y);
		_movementPosition = ClampToBounds(_movementPosition, true, true);

		if (_debug) _debugWaypointType = "Explore";
	}
	public Vector3 ClampToBounds(Vector3 point, bool minClamp = true, bool boundsClamp = true)
	{
		// Clamps horizontally to the home circle only when boundsClamp is set.
		Vector2 _boundCircle = (boundsClamp) ? ClampPositionToCircle(new Vector2(_biomePosition.x, _biomePosition.z), BiomeSize, new Vector2(point.x, point.z)) : new Vector2(point.x, point.z);
		Vector3 _boundPoint = point;
		if(Ceto.Ocean.Instance != null) {
			float _maxDisplacement = Ceto.Ocean.Instance.FindMaxDisplacement(false);
			float _maxOceanFloor = Ceto.Ocean.Instance.level - (_maxDisplacement);
			// With an ocean, the ceiling is the smaller of _maxExploreDepth and the ocean level
			// less its largest wave displacement less _maxExploreDepth: level 0, displacement 2
			// and depth 0 give -2. Without an ocean it is _maxExploreDepth.
			float _maxSwimHeight = Mathf.Min(_maxExploreDepth, _maxOceanFloor - _maxExploreDepth);
			_boundPoint.y = Mathf.Clamp(_boundPoint.y, _minExploreDepth, _maxSwimHeight);
		} else {
			_boundPoint.y = Mathf.Clamp(_boundPoint.y, _minExploreDepth, _maxExploreDepth);
		}
		
		return new Vector3(_boundCircle.x, _boundPoint.y, _boundCircle.y);
	}
	/// <summary>
	/// Moves only points outside the circle onto its rim along the line from the centre: centre
	/// (0,0), radius 10 and position (20,0) give (10,0). Points inside, including the centre
	/// itself, come back unchanged.
	/// </summary>
	public Vector2 ClampPositionToCircle(Vector2 center, float radius, Vector2 position)
	{
		Vector2 _centerDir = position - center;
		float _centerDirMag = _centerDir.magnitude;
		if (radius < _centerDirMag)
		{
			Vector2 _nCenterDir = _centerDir / _centerDirMag;
			position = center + _nCenterDir * radius;
			return position;
		}
		return position;
	}
	/// <summary>
	/// Out of reach means on land (not in water, no platform) or farther than BiomeSize from home.
	/// The time must build without a break, since any reachable tick zeroes it, and a null target
	/// counts as out of reach at once.
	/// </summary>
	private bool TargetOutOfReach()
	{
		if (_currentTarget == null)
			return true;

		//Piscus Stays Forever
		if (_targetOutOfReachTime <= 0)
			return false;

		bool _reachCheck = false;
		if (_currentTarget.Movement.inWater == false && _currentTarget.Movement.activePlatform == null)
		{
			_reachCheck = true;
		}

		//Check Target AO
		if (Vector3.Distance(_currentTarget.transform.position, _biomePosition) > BiomeSize)
			_reachCheck = true;

		if (_reachCheck)
		{
			_targetOutOfReachTimer += FixedTime.TimeStep(this);
			if (_targetOutOfReachTimer >= _targetOutOfReachTime)
			{
				_targetOutOfReachTimer = 0f;
				return true;
			}
		}
		else { _targetOutOfReachTimer = 0f; }
		return false;
	}
}
