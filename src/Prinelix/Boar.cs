/*
 * Runs a boar's wildlife behaviour as four states: Idle, Explore, Chase and Flee. Each state has
 * an enter coroutine and an update method, and they switch behaviour by assigning CurrentState.
 * The state methods only choose a waypoint and a target speed through _adjustedSpeed and _canMove.
 * FixedTick turns those into horizontal rigidbody velocity, applies gravity and advances the
 * attack cooldown. Player distance decides each transition: the boar wanders when no one is near,
 * moves away and then flees as a player approaches, and charges and bites a player who closes in
 * while it flees, then flees again.
 */
using System;
using System.Collections;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class Boar : LandAnimal
    {
        /// <summary>
        /// Damage per bite, chosen from the normal or hard value by SetDifficultyParams.
        /// </summary>
        private float _attackDamage;

        /// <summary>
        /// Flee switches to Chase when a player is nearer than this; against the 2.5-unit bite
        /// range, a charge covers about 1.5 units before biting.
        /// </summary>
        private const float _distance_AttackChase = 4f;

        [SerializeField]
        private float _normalAttackDamage = 75f;
        [SerializeField]
        private float _hardAttackDamage = 90f;
        /// <summary>
        /// Seconds that must pass after a bite before Flee may start another chase; compared
        /// against _lastAttackTime.
        /// </summary>
        private float _attackCooldownSeconds = 5f;
        /// <summary>
        /// Cleared for passive wildlife, which keeps Flee from ever switching to Chase.
        /// </summary>
        private bool _canAttack = true;

        /// <summary>
        /// Player distances that drive transitions: within 2.5 a chasing boar bites, within 12 an
        /// idle or exploring boar starts moving away, and within 6 it flees.
        /// </summary>
        private const float _distance_Attack = 2.5f;
        private const float _distance_AvoidPlayer = 12f;
        private const float _distance_FleePlayer = 6f;

        private const float _exploreRange = 15f;

        /// <summary>
        /// Target speeds written to _adjustedSpeed by the states; FixedTick eases _currentSpeed
        /// toward them, so speed changes take effect gradually.
        /// </summary>
        private const float walkSpeed = 0.5f;
        private const float avoidSpeed = 2f; // run away until distance > x
        private const float fleeSpeed = 5f;

        public bool _canMove = false;
        private float _idleTime = 0f;
        private float _idleTimeToWait;
        /// <summary>
        /// Seconds since the last bite; it starts at 0, so a new boar also waits out the cooldown
        /// before its first chase.
        /// </summary>
        private float _lastAttackTime;
        /// <summary>
        /// Time spent in the current Flee or Chase state, reset by the matching enter coroutine.
        /// </summary>
        private float _fleeTime;
        private float _chaseTimer;


        /// <summary>
        /// SetDifficultyParams is private and only called here, so difficulty and wildlife options
        /// are read once and later option changes do not reach an existing boar.
        /// </summary>
        private void Awake()
        {
            Setup();
            SetDifficultyParams();
            _rigidbody.mass = 1f;
        }
        private void SetDifficultyParams()
        {
            _attackDamage = _normalAttackDamage;
            if (Options.CustomSettings.Difficulty == GameDifficulty.HARD)
            {
                _attackDamage = _hardAttackDamage;
            }

            if (Options.CustomSettings.Wildlife == GameWildlife.PASSIVE)
            {
                _canAttack = false;
            }
        }

        public override void FixedTick()
        {
            // Eases the actual speed toward the target; with a step of 0.02 s the lerp factor is
            // 0.04, so each tick closes about 4% of the remaining gap.
            _currentSpeed = Mathf.Lerp(_currentSpeed, _adjustedSpeed * breakingMultiplier, FixedTime.TimeStep(this) * 2f);

            if (_canMove)
            {
                // Flattening the waypoint to the boar's own height keeps the steering direction
                // horizontal.
                _waypointPosition = new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z);

                CheckBounds();
                SteerAvoidance();
                MatchGroundNormal();

                Vector3 direction = (_waypointPosition - transform.position);

                Vector3 directionToTarget = direction.normalized;

                Vector3 normalOnGround = (_waypointPosition - transform.position);
                normalOnGround.Normalize();

                // PingPong over [0, 2] minus 1 sweeps between -1 and 1 at a rate tied to the
                // current speed, adding a side-to-side sway along transform.right; faster boars
                // sway faster.
                float speedFactor = Mathf.PingPong(Time.time * (_currentSpeed * 0.5f), 2f) - 1f;
                Vector3 direction2 = transform.right * speedFactor * 1.5f * FixedTime.TimeStep(this);

                Vector3 wanderingSpeedFactor = (normalOnGround * _currentSpeed) + (direction2);
                wanderingSpeedFactor.y = 0f;

                Vector3 velocity = wanderingSpeedFactor;
                // Only the horizontal gap between wanted and current velocity is applied as a
                // VelocityChange, so ground velocity is reached in one step while vertical motion
                // is left to gravity and collisions.
                Vector3 velocityChange = (velocity - _rigidbody.velocity);
                velocityChange.y = 0;

                _rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
            }

            _controllerVelocity = CalculateTrueVelocity();
            // Gravity is added here every tick, including while _canMove is false.
            _rigidbody.AddForce(Physics.gravity);

            // The timer stops growing once it passes cooldown + 1 (6 s), which keeps it bounded
            // while still exceeding the 5 s check in Flee_Update.
            if (_lastAttackTime < _attackCooldownSeconds + 1f)
                _lastAttackTime += FixedTime.TimeStep(this);

            Animation_Move();
        }


        /// <summary>
        /// Stops movement and picks a whole-second wait from 5 to 24, because the int overload of
        /// Random.Range excludes its maximum.
        /// </summary>
        private IEnumerator Idle_EnterState()
        {
            _canMove = false;

            _idleTime = 0f;
            _idleTimeToWait = UnityEngine.Random.Range(5, 25);

            _waypointPosition = transform.position + transform.forward;
            Animation_Idle();
            MatchGroundNormal();
            yield break;
        }
        /// <summary>
        /// Leaves Idle for Explore after the wait, or as soon as a player comes within 12 units;
        /// Explore then handles moving away or fleeing.
        /// </summary>
        private void Idle_Update()
        {
            _idleTime += FixedTime.TimeStep(this);
            if (_idleTime > _idleTimeToWait)
            {
                CurrentState = LandAnimalState.Explore;
                return;
            }
            else
            {
                if (!BravaNia.IsNullOrDestroyed(closestPlayer) && distanceToClosestPlayer < _distance_AvoidPlayer)
                {
                    CurrentState = LandAnimalState.Explore;
                }
            }
            // Search for player/aggro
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
        /// <summary>
        /// Speed drops back to a walk each tick and rises to avoidSpeed only while a player is
        /// within 12 units. A new avoid waypoint is picked only once the current one is reached,
        /// and within 6 units the boar switches to Flee.
        /// </summary>
        private void Explore_Update()
        {
            _adjustedSpeed = walkSpeed;

            if (!BravaNia.IsNullOrDestroyed(closestPlayer) && distanceToClosestPlayer < _distance_AvoidPlayer)
            {
                _adjustedSpeed = avoidSpeed;

                if(CheckWaypointDist(0.75f))
                    NewAvoidWaypoint(_distance_Attack + 1.5f, _distance_Attack + 1.5f);

                if (distanceToClosestPlayer < _distance_FleePlayer)
                {
                    CurrentState = LandAnimalState.Flee;
                    return;
                }
            }

            // At exactly 12 units neither branch applies. Past 12, reaching a waypoint gives a 25%
            // chance of a new explore waypoint and otherwise a return to Idle; a roll of 0.1 keeps
            // exploring, 0.6 idles.
            if (distanceToClosestPlayer > _distance_AvoidPlayer)
            {
                if (CheckWaypointDist(0.75f))
                {
                    float willChagePositionValue = UnityEngine.Random.value;
                    if (willChagePositionValue < 0.25f)
                    {
                        NewExploreWaypoint(_exploreRange);
                        return;
                    }
                    else
                    {
                        CurrentState = LandAnimalState.Idle;
                    }
                }
            }

            CheckIfStuck();

            // Search for player/aggro
            SEARCH_FOR_PLAYER();
        }

        /// <summary>
        /// Chasing needs a live player, and without one the state falls straight back to Explore.
        /// Otherwise the first waypoint is the player's current position and the boar runs at
        /// fleeSpeed.
        /// </summary>
        private IEnumerator Chase_EnterState()
        {
            if (BravaNia.IsNullOrDestroyed(closestPlayer))
            {
                CurrentState = LandAnimalState.Explore;
            }
            else
            {
                NewChaseWaypoint(closestPlayer.transform.position);

                _canMove = true;
                _adjustedSpeed = fleeSpeed;
                _stuckWaypointTime = 0f;

                _chaseTimer = 0f;
            }

            yield break;
        }
        private void Chase_Update()
        {
            _chaseTimer += FixedTime.TimeStep(this);

            // A chase gives up after 30 seconds without a bite.
            if(_chaseTimer > 30f)
            {
                CurrentState = LandAnimalState.Explore;
                return;
            }

            if (BravaNia.IsNullOrDestroyed(closestPlayer))
            {
                CurrentState = LandAnimalState.Explore;
            }
            else
            {
                // Within bite range the boar bites once and flees at once; the bite resets
                // _lastAttackTime, which blocks the next chase for the 5 s cooldown.
                if (distanceToClosestPlayer < _distance_Attack)
                {
                    Attack_Bite(closestPlayer);
                    CurrentState = LandAnimalState.Flee;
                    return;
                }

                // The chase target is refreshed only when the previous waypoint is reached, not
                // every tick, so the boar heads for where the player was.
                if (CheckWaypointDist(0.75f))
                {
                    NewChaseWaypoint(closestPlayer.transform.position);
                }

                CheckIfStuck();

                SEARCH_FOR_PLAYER();

            }
        }

        private IEnumerator Flee_EnterState()
        {
            NewAvoidWaypoint(_distance_Attack + 1.5f, _distance_Attack + 1.5f);

            _canMove = true;
            _fleeTime = 0f;
            _adjustedSpeed = fleeSpeed;
            _stuckWaypointTime = 0f;

            yield break;
        }
        private void Flee_Update()
        {
            if(CheckWaypointDist(0.75f))
            {
                NewAvoidWaypoint(_distance_Attack + 1.5f, _distance_Attack + 1.5f);
            }

            _fleeTime += FixedTime.TimeStep(this);

            if (BravaNia.IsNullOrDestroyed(closestPlayer))
            {
                CurrentState = LandAnimalState.Explore;
                return;
            }
            else
            {
                // && binds tighter than ||. The boar stops fleeing when it is over 20 units away
                // after at least 10 s, or after 30 s regardless. For example, at 25 units it keeps
                // fleeing at 8 s and returns to Explore at 12 s.
                if(distanceToClosestPlayer > 20f && _fleeTime > 10f || _fleeTime > 30f)
                {
                    CurrentState = LandAnimalState.Explore;
                    return;
                }

                // A player who closes in on the fleeing boar is charged once the bite has cooled
                // down, unless wildlife is passive.
                if (_canAttack && distanceToClosestPlayer < _distance_AttackChase && _lastAttackTime > _attackCooldownSeconds)
                {
                    CurrentState = LandAnimalState.Chase;
                    return;
                }
            }

            CheckIfStuck();

            SEARCH_FOR_PLAYER();
        }


        /// <summary>
        /// Turns to face the player and resets the cooldown timer. It then plays the attack
        /// animation and applies bleeding and _attackDamage to the player's statistics, passing the
        /// boar's position and the label "Boar".
        /// </summary>
        private void Attack_Bite(IPlayer player)
        {
            transform.LookAt(player.transform.position);
            transform.rotation = Quaternion.LookRotation(player.transform.position - transform.position);
            
            OnAttacked();
            _lastAttackTime = 0f;
            Animation_Attack();
            player.Statistics.ApplyStatusEffect(StatusEffect.BLEEDING);
            player.Statistics.ApplyDamage(_attackDamage, transform.position, "Boar");
        }

        /// <summary>
        /// Any hit makes the boar flee, including mid-chase, and sets the TakeDamage animator
        /// trigger.
        /// </summary>
        public void TakeDamage()
        {
            CurrentState = LandAnimalState.Flee;
            Animation_TakeDamage();
        }

        /// <summary>
        /// Each animation helper returns early when there is no Animator.
        /// </summary>
        private void Animation_TakeDamage()
        {
            if (_animator == null)
            {
                return;
            }

            _animator.SetTrigger("TakeDamage");
        }

        private void Animation_Idle()
        {
            if (_animator == null)
            {
                return;
            }

            // Random.Range(0, 2) with ints yields 0 or 1, so IdleState is set to 0 or 1 and Round
            // leaves it unchanged.
            _animator.SetFloat("IdleState", Mathf.Round(UnityEngine.Random.Range(0, 2)));
        }

        private void Animation_Attack()
        {
            if (_animator == null)
            {
                return;
            }

            _animator.Play("Attack");
        }

        private void Animation_Move()
        {
            if (_animator == null)
            {
                return;
            }

            _animator.SetFloat("Speed", _controllerVelocity);
        }
    }
}
