/*
 * Drives a snake through Idle, Explore, Hide, Chase, Flee, AttackStance and Dying states, with
 * handlers named like Idle_EnterState, Idle_Update and Hide_ExitState. While _canMove is set,
 * FixedTick pushes the rigidbody toward the current waypoint. It also applies gravity, advances
 * the bite and rattle timers, and feeds the animator. The update handlers read the nearest
 * player's distance and switch CurrentState. As the player gets closer, the snake crawls away,
 * flees, raises its head and rattles, and it bites when the player is in reach and the cooldown
 * has passed. The difficulty setting picks the bite damage, and the wildlife setting decides
 * whether attack transitions are allowed.
 */
using System;
using System.Collections;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix {
    public class Snake : LandAnimal {
        [SerializeField] private Transform _head;

        /// <summary>
        /// Also used as a time limit: Chase_Update gives up after 20 seconds of chasing, as well as
        /// beyond 20 units.
        /// </summary>
        private const float _exploreRange = 20;
        /// <summary>
        /// Player distances, nearest first: bite 2.5, attack stance 6.5, flee 8, avoid 10.
        /// </summary>
        private const float _distance_Attack = 2.5f;
        private const float _distance_AttackStance = 6.5f;
        private const float _distance_AvoidPlayer = 10;
        private const float _distance_FleePlayer = 8;

        [SerializeField] private float _normalAttackDamage = 75;
        [SerializeField] private float _hardAttackDamage = 90;
        private float _attackDamage;

        private const float walkSpeed = 0.5f;
        private const float fleeSpeed = 2.1f;

        private bool _canAttack = true;
        /// <summary>
        /// Bites need _lastAttackTime to exceed this value, so a bite comes at least 5 seconds
        /// after the previous one.
        /// </summary>
        private float _attackCooldownSeconds = 5;
        private bool _canMove;

        private float _currentIdleTime;
        private float _idleTime;
        /// <summary>
        /// Starts at 0, so after spawning, Flee and TakeDamage cannot start an attack until about 5
        /// seconds of fixed steps have passed.
        /// </summary>
        private float _lastAttackTime = 0;

        private float _headRaise;
        private float _headRaiseLerped;

        /// <summary>
        /// Starts far above _rattleTimer (initially 0), so the first PlayRattleNoise call rattles
        /// at once.
        /// </summary>
        private float _lastRattle = 100;
        private float _rattleTimer;

        private float _currentHidingTime;

        private float _chaseTimer;

        private float _fleeTime;

        public event Action Rattled;

        private void Awake() {
            Setup();

            SetDifficultyParams();

            _rigidbody.mass = 1;
        }

        private void SetDifficultyParams() {
            _attackDamage = _normalAttackDamage;
            // Hard difficulty swaps in the hard bite damage, which defaults to 90 instead of 75.
            if (Options.CustomSettings.Difficulty == GameDifficulty.HARD) {
                _attackDamage = _hardAttackDamage;
            }

            var noDamage = Options.CustomSettings.Wildlife == GameWildlife.PASSIVE;

            // Clearing _canAttack blocks the Flee-to-AttackStance and TakeDamage-to-Chase
            // transitions.
            if (noDamage) {
                _canAttack = false;
            }
        }

        private void OnDestroy() {
            // Drops every subscriber so the event holds no listener references once the snake is
            // gone.
            Rattled = null;
        }

        public override void FixedTick() {
            // Speed eases toward _adjustedSpeed rather than jumping. With a step of 0.1, it closes
            // 20% of the remaining gap per tick.
            _currentSpeed = Mathf.Lerp(_currentSpeed, _adjustedSpeed, (float) FixedTime.TimeStep(this) * 2);

            if (_canMove) {
                // The waypoint is flattened to the snake's own height, so the heading has no
                // vertical part.
                _waypointPosition = new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z);
                CheckBounds();
                SteerAvoidance();
                MatchGroundNormal();
                var sidewaysDir = _waypointPosition - transform.position;
                sidewaysDir.Normalize();
                // PingPong over 0 to 2, minus 1, swings between -1 and 1. The swing gets faster as
                // speed rises, giving a sideways slither added to the heading.
                var sidewaysBob = Mathf.PingPong(Time.time * (_currentSpeed * walkSpeed), 2) - 1;

                Vector3 sidewaysMovement = transform.right * sidewaysBob * 1.5f * FixedTime.TimeStep(this);
                Vector3 velocityVector = sidewaysDir * _currentSpeed + sidewaysMovement;
                velocityVector.y = 0;

                var desiredVelocity = velocityVector;
                // A VelocityChange of desired minus current sets the horizontal velocity to the
                // desired value in one step. Y is zeroed so that only gravity drives vertical
                // motion.
                var dir = desiredVelocity - _rigidbody.velocity;
                dir.y = 0;
                _rigidbody.AddForce(dir, ForceMode.VelocityChange);
            }

            // Apply Gravity
            _rigidbody.AddForce(Physics.gravity, ForceMode.Acceleration);

            _controllerVelocity = CalculateTrueVelocity();

            // Both timers stop one second past their limits instead of growing without end; the
            // checks only need to know the limit has been passed.
            if (_lastAttackTime < _attackCooldownSeconds + 1) {
                _lastAttackTime += FixedTime.TimeStep(this);
            }

            if (_lastRattle < _rattleTimer + 1) {
                _lastRattle += FixedTime.TimeStep(this);
            }

            Animation_Move();
        }

        private IEnumerator Idle_EnterState() {
            _canMove = false;
            _currentIdleTime = 0;
            // The int overload of Random.Range gives a whole number from 30 to 119 seconds.
            _idleTime = UnityEngine.Random.Range(30, 120);
            _waypointPosition = transform.position + transform.forward;
            MatchGroundNormal();

            yield break;
        }

        private void Idle_Update() {
            _currentIdleTime += FixedTime.TimeStep(this);
            if (_currentIdleTime > _idleTime) {
                CurrentState = LandAnimalState.Explore;
                return;
            }
            
            // There is no return here, so SEARCH_FOR_PLAYER still runs on the tick the state turns
            // to Explore.
            if (!closestPlayer.IsNullOrDestroyed() && distanceToClosestPlayer < _distance_AvoidPlayer) {
                CurrentState = LandAnimalState.Explore;
            }

            SEARCH_FOR_PLAYER();
        }

        private IEnumerator Explore_EnterState() {
            NewExploreWaypoint(_exploreRange);
            _canMove = true;
            _adjustedSpeed = walkSpeed;
            _stuckWaypointTime = 0;
            yield break;
        }

        private void Explore_Update() {
            _adjustedSpeed = walkSpeed;
            if (!closestPlayer.IsNullOrDestroyed() &&
                distanceToClosestPlayer < _distance_AvoidPlayer) {
                // Within 10 units the snake slows to 0.1 and steers to avoid waypoints. Inside 8
                // units it switches to Flee.
                _adjustedSpeed = 0.1f;
                if (CheckWaypointDist(0.75f)) {
                    NewAvoidWaypoint(4, 0);
                }

                if (distanceToClosestPlayer < _distance_FleePlayer) {
                    CurrentState = LandAnimalState.Flee;
                    return;
                }
            }

            // Once the player is over 10 units away and the waypoint is reached, a roll picks the
            // next step. Below 0.25 it picks a new explore point. From 0.25 to 0.45 it hides if
            // FindHidingSpot(40) succeeds. Otherwise it goes Idle, so a roll of 0.3 with no spot
            // found ends in Idle.
            if (distanceToClosestPlayer > _distance_AvoidPlayer && CheckWaypointDist(0.75f)) {
                var roll = UnityEngine.Random.value;
                if (roll < 0.25f) {
                    NewExploreWaypoint(_exploreRange);
                    return;
                }

                if (roll < 0.45f && FindHidingSpot(40)) {
                    CurrentState = LandAnimalState.Hide;
                    return;
                }

                CurrentState = LandAnimalState.Idle;
            }

            CheckIfStuck();
            SEARCH_FOR_PLAYER();
        }

        private IEnumerator Hide_EnterState() {
            NewHideWaypoint();
            _canMove = true;
            _stuckWaypointTime = 0;
            _currentHidingTime = 0;
            _adjustedSpeed = fleeSpeed;
            yield break;
        }

        private void Hide_Update() {
            // With no spot held, hiding cannot continue, so the snake goes back to exploring.
            if (_hidingspot == null) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            _currentHidingTime += FixedTime.TimeStep(this);
            // Hiding ends after 30 seconds, whether or not the spot was reached.
            if (_currentHidingTime > 30) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            // Arrival is measured on the XZ plane only, so a height difference does not prevent
            // reaching the spot.
            var cp = new Vector2(transform.position.x, transform.position.z);
            var wp = new Vector2(_hidingspot.transform.position.x, _hidingspot.transform.position.z);
            var dist = (wp - cp).magnitude;
            if (dist < 0.75f) {
                CurrentState = LandAnimalState.Idle;
            }
            else if (CheckWaypointDist(0.75f)) {
                NewHideWaypoint();
            }
        }

        /// <summary>
        /// Runs on every exit from Hide, including timeouts. It marks the spot unoccupied and
        /// clears the link in both directions.
        /// </summary>
        private IEnumerator Hide_ExitState() {
            if (_hidingspot != null) {
                _hidingspot.HideChild = null;
                _hidingspot.Occupied = false;
                _hidingspot = null;
            }

            yield break;
        }

        private IEnumerator Chase_EnterState() {
            if (closestPlayer.IsNullOrDestroyed()) {
                CurrentState = LandAnimalState.Idle;
                yield break;
            }

            _canMove = true;
            _adjustedSpeed = fleeSpeed;
            _stuckWaypointTime = 0;
            _chaseTimer = 0;
            yield break;
        }

        private void Chase_Update() {
            _chaseTimer += FixedTime.TimeStep(this);

            // The timer is compared with _exploreRange, so the chase ends after 20 seconds even if
            // the player stays close.
            if (closestPlayer.IsNullOrDestroyed() || _chaseTimer > _exploreRange) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            if (distanceToClosestPlayer > _exploreRange) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            // Entering AttackStance stops movement; the bite itself is decided in
            // AttackStance_Update.
            if (distanceToClosestPlayer < _distance_Attack) {
                CurrentState = LandAnimalState.AttackStance;
                return;
            }

            if (CheckWaypointDist(0.75f)) {
                NewChaseWaypoint(closestPlayer.transform.position);
            }

            CheckIfStuck();
            SEARCH_FOR_PLAYER();
        }

        private IEnumerator Flee_EnterState() {
            NewAvoidWaypoint(4, 0);
            _canMove = true;
            _fleeTime = 0;
            _adjustedSpeed = fleeSpeed;
            _stuckWaypointTime = 0;
            yield break;
        }

        private void Flee_Update() {
            if (CheckWaypointDist(0.75f)) {
                NewAvoidWaypoint(4, 0);
            }

            _fleeTime += FixedTime.TimeStep(this);
            if (closestPlayer.IsNullOrDestroyed()) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            // Execution continues past this, so if the check below also passes, its state is set
            // last and is the one that stays.
            if (_canAttack && distanceToClosestPlayer < _distance_AttackStance && _lastAttackTime > _attackCooldownSeconds) {
                CurrentState = LandAnimalState.AttackStance;
            }

            // && binds tighter than ||. The snake leaves after 30 seconds of fleeing, or sooner if
            // it is over 20 units away and more than 10 seconds in. Here _distance_AvoidPlayer is
            // compared with a time.
            if (distanceToClosestPlayer > _exploreRange && _fleeTime > _distance_AvoidPlayer || _fleeTime > 30) {
                CurrentState = FindHidingSpot(40) ? LandAnimalState.Hide : LandAnimalState.Explore;
            }

            CheckIfStuck();
            SEARCH_FOR_PLAYER();
        }

        // ReSharper disable Unity.PerformanceAnalysis
        private IEnumerator AttackStance_EnterState() {
            _canMove = false;
            _headRaise = 1;
            // Setting the timer to exactly the cooldown makes an early bite possible right after
            // entering the stance. Because biting needs the timer to exceed the cooldown, that
            // bite still waits one more fixed step.
            _lastAttackTime = _attackCooldownSeconds;
            MatchGroundNormal();
            yield break;
        }

        private void PlayRattleNoise() {
            // Each rattle draws a new wait of 3 to 8 whole seconds, and FixedTick counts
            // _lastRattle up toward it.
            if (_lastRattle > _rattleTimer) {
                _lastRattle = 0;
                _rattleTimer = UnityEngine.Random.Range(3, 9);
                Rattled?.Invoke();
            }
        }

        private void AttackStance_Update() {
            if (closestPlayer.IsNullOrDestroyed()) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            if (distanceToClosestPlayer > _distance_AvoidPlayer) {
                CurrentState = LandAnimalState.Idle;
                return;
            }

            if (distanceToClosestPlayer < _distance_Attack && _lastAttackTime > _attackCooldownSeconds) {
                // Aims at a point 0.17 units below the player's camera.
                var vector = closestPlayer.PlayerCamera.transform.position + (-Vector3.up * 0.17f);
                var directionVector = (vector - _head.position);
                // The ray starts at the snake's root but uses the head-to-target direction and
                // length. Any hit on _avoidanceMask, with triggers ignored, blocks the bite.
                if (!Physics.Raycast(transform.position, directionVector, out var hit,
                        directionVector.magnitude, _avoidanceMask, QueryTriggerInteraction.Ignore)) {
                    Attack_Bite(closestPlayer);
                    // The snake switches to Flee half a second after the bite.
                    StartCoroutine(AttackFleeDelay());
                    // Resetting the timer starts the 5-second cooldown again.
                    _lastAttackTime = 0;
                    return;
                }
            }

            if (distanceToClosestPlayer < _distance_AttackStance) {
                PlayRattleNoise();
            }

            // The head is raised only between 3 and 10 units. At 2 units, AngerValue eases back
            // toward 0.
            _headRaise = distanceToClosestPlayer < _distance_AvoidPlayer && distanceToClosestPlayer > 3 ? 1 : 0;
            SEARCH_FOR_PLAYER();
        }

        private IEnumerator AttackFleeDelay() {
            yield return new WaitForSeconds(.5f);
            CurrentState = LandAnimalState.Flee;
        }

        private IEnumerator AttackStance_ExitState() {
            _headRaise = 0;
            yield break;
        }

        private void Attack_Bite(IPlayer player) {
            // Both lines turn the snake to face the player; the rotation from the second
            // assignment is the one that remains.
            transform.LookAt(player.transform.position);
            transform.rotation = Quaternion.LookRotation(player.transform.position - transform.position);
            OnAttacked();
            Animation_Attack();

            // Check distance
            var distanceFromHead = (player.transform.position - _head.position).sqrMagnitude;
            if (distanceFromHead < 3f.Sqr()) {
                player.Statistics.ApplyDamage(_attackDamage, transform.position, "Snake Bite");
                player.Statistics.ApplyStatusEffect(StatusEffect.POISON);
            }
        }

        private IEnumerator Dying_EnterState() {
            // Clears every rigidbody constraint, so physics can move and rotate the body freely.
            _rigidbody.mass = 1;
            _rigidbody.constraints = RigidbodyConstraints.None;
            Animation_Die();
            // Called straight after the die animation starts; how long the body stays depends on
            // BravaNia.
            BravaNia.Destroy(this);
            yield break;
        }

        public void TakeDamage() {
            // Runs the player search before closestPlayer and its distance are read.
            SEARCH_FOR_PLAYER();

            if (closestPlayer.IsNullOrDestroyed()) {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            // Beyond 10 units the current state is kept. Within 10, the snake chases if attacks
            // are allowed and the cooldown has passed, and flees otherwise.
            if (distanceToClosestPlayer < _distance_AvoidPlayer) {
                if (_canAttack && _lastAttackTime > _attackCooldownSeconds) {
                    CurrentState = LandAnimalState.Chase;
                }
                else {
                    CurrentState = LandAnimalState.Flee;
                }
            }
        }

        #region Animation

        private void Animation_Die() {
            if (_animator == null) {
                return;
            }
            _animator.CrossFade("Die", 0.2f);
        }
        
        private void Animation_Attack() {
            if (_animator == null) {
                return;
            }
            _animator.Play("Attack");
        }

        private void Animation_Move() {
            if (_animator == null) {
                return;
            }
            // The velocity from CalculateTrueVelocity drives the Speed parameter every fixed tick.
            _animator.SetFloat("Speed", _controllerVelocity);
            // AngerValue follows _headRaise at three times the step per tick, so raising and
            // lowering the head fade in and out.
            _headRaiseLerped = Mathf.Lerp(_headRaiseLerped, _headRaise, 3 * FixedTime.TimeStep(this));
            _animator.SetFloat("AngerValue", _headRaiseLerped);
        }

        #endregion
    }
}
