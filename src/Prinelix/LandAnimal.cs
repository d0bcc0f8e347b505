using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class LandAnimal : StateMachine<LandAnimal>
    {
        [SerializeField]
        private LandAnimalState _startingState;

        // Used to when out of bounds to find a location in bounds to set waypoint to
        private Vector3 _inBoundsPosition;

        #region Game Objects

        public float AvoidanceCheckRate;          // How often we check for avoidance (EXPENSIVE)
        private float avoidanceCheckRateTimer = 0;         // Actual runtime 

        private float _lastGroundNormalCheck = 0;          // Same as above but for raycast (EXPENSIVE)

        [SerializeField]
        protected Animator _animator;         // Visual Animator

        [SerializeField]
        private LandSpecies _species;         // Species

        public LandSpecies Species
        {
            get { return _species; }
        }

        protected HidingSpot _hidingspot;        // The hiding spot this LandAnimal has chosen to use to hide
        protected HidingSpotController _hidingSpotController;      // The hiding spot controller that controls all the hiding spots

        public event System.Action Attacked;

        protected virtual void OnAttacked()
        {
            // Events are null when nobody has subscribed.
            if (Attacked == null)
                return;

            Attacked();
        }

        public event System.Action Killed;

        protected virtual void OnKilled()
        {
            if (Killed == null)
                return;

            Killed();
        }

        #endregion

        #region AI Data

        #region Vectors
        protected Vector3 _waypointPosition;      // The target to move toward at any time

        protected float _stuckWaypointTime;        // The timer for how long we can be moving toward a particular waypoint
        #endregion

        [SerializeField]
        protected float minExploreHeight = 0;        // Determines the lowest disance the animal can explore

        [SerializeField]
        protected float maxExploreHeight = 500;      // Determines the highest disance the animal can explore

        public LayerMask _groundNormalMask;        // The layer we are supposed to walk on

        public LayerMask _avoidanceMask;           // What are we supposed to avoid?

        [SerializeField]
        protected Collider _movementCollider;     // An extra collider for physics based raycasts relative to player

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        protected Rigidbody _rigidbody;           // This animals rigidbody

        protected float _controllerVelocity;       // The animals controller velocity, used to measure if it is stuck

        protected float _currentSpeed;             // How fast we are moving based off the delta vector

        protected float _adjustedSpeed;            // How much we will adjust our speed based of our avoidance strength

        [SerializeField]
        protected float turnSpeed = 1f;            // How quickly this animal turns we use it for slerping

        [SerializeField]
        private float _avoidanceRayYOffset = -0.05f;   // Vertical offset for the avoidance rays

        #endregion

        #region Avoidance Data
        private Vector3 _lastPosition;            // The animals last position, used to calculate true velocity
        #endregion

        #region Breaking Data

        private float _outOfBoundsTimer;           // Our timer for how long we have been out of bounds

        private float _lastBoundsTimer = 10;       // How long ago did we detect something out of bounds

        private float _velocityStuckTimer;         // How long have we been stuck?

        protected IPlayer closestPlayer;

        // The distance to this animals closest player
        protected float distanceToClosestPlayer;

        // Speed dampener from avoidance collisions
        protected float breakingMultiplier = 1;

        // Radius to collide with other collisions
        [SerializeField]
        private float wideRayDistance = 1.9f;

        // Radius to collide with other collisions from the center of the head
        private float longRayDistance = 1.5f;
        #endregion

        protected void Start()
        {
            CurrentState = _startingState;
        }

        private void OnDestroy()
        {
            // Drops subscribers so destroyed animals keep no references alive.
            Attacked = null;
            Killed = null;
        }

        protected void Setup()
        {
            // get all players
            PlayerRegistry.AllPlayers.ForEach_NonAlloc(IgnorePlayerCollider);

            _hidingSpotController = HidingSpotController.Instance;

            // Rotation is set by script only, so physics must not spin the body.
            _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

            // Gravity is off; height is handled by the movement code and the bounds checks.
            _rigidbody.useGravity = false;

            // The forward ray is always 0.4 shorter than the side rays; 1.9 gives 1.5.
            longRayDistance = wideRayDistance - 0.4f;

            if (_animator)
            {
                _animator.applyRootMotion = false;
            }
        }

        private void IgnorePlayerCollider(IPlayer player)
        {
            if (_movementCollider != null)
            {
                // Players walk through the animal's movement collider; only players registered at
                // Setup are ignored.
                Physics.IgnoreCollision(_movementCollider, player.Movement.CharacterController);
            }
        }

        #region Callable Method

        public void Kill()
        {
            // The state is set before Killed fires so listeners see Dying.
            CurrentState = LandAnimalState.Dying;
            OnKilled();
        }
        #endregion

        #region Actions

        #region Waypoints
        /// <summary>
        /// Checks if we are close enough to our waypoint to proceed to our next waypoint
        /// </summary>
        protected bool CheckWaypointDist(float dist = 0.75f)
        {
            // Distance is measured on the ground plane only, so height differences never block
            // arrival.
            return (new Vector2(_waypointPosition.x, _waypointPosition.z) - new Vector2(transform.position.x, transform.position.z)).magnitude < dist;
        }

        /// <summary>
        /// Used to make ground normal match
        /// </summary>
        protected void MatchGroundNormal()
        {
            // Default
            Quaternion _groundNormalRotation = Quaternion.identity;

            // Set our ground normal rotation
            _lastGroundNormalCheck += FixedTime.TimeStep(this);

            // The downward raycast runs only once every AvoidanceCheckRate seconds; on other steps
            // the rotation uses identity, so ground tilt only applies on check steps.
            if (_lastGroundNormalCheck > AvoidanceCheckRate)
            {
                RaycastHit _groundNormalHit;
                // A miss within 10 units leaves the rotation upright.
                if (Physics.Raycast(transform.position, Vector3.down, out _groundNormalHit, 10, _groundNormalMask, QueryTriggerInteraction.Ignore) && _groundNormalHit.normal != Vector3.zero)
                {
                    _groundNormalRotation = Quaternion.FromToRotation(Vector3.up, _groundNormalHit.normal);
                }

                _lastGroundNormalCheck = 0;
            }

            // Determine our direction of movement from the target to our current location
            Vector3 moveDirection = new Vector3(_waypointPosition.x, transform.position.y, _waypointPosition.z) - transform.position;

            if (moveDirection != Vector3.zero)
            {
                // Interpolates toward the tilted look rotation at turnSpeed per second of fixed
                // time.
                transform.rotation = Quaternion.Lerp(transform.rotation, _groundNormalRotation * Quaternion.LookRotation(moveDirection), turnSpeed * FixedTime.TimeStep(this));
            }
        }
        /// <summary>
        /// Attempt to find a place for us to do some camping
        /// </summary>
        protected bool FindHidingSpot(float dist = 40f)
        {
            System.Predicate<HidingSpot> validate = ValidateLandingSpot;

            // The validator rejects spots while any player is within 20 units of this animal.
            _hidingspot = _hidingSpotController.FindHidingSpot(_species, _rigidbody.position, dist, validate);

            if (_hidingspot != null)
            {
                // Claims the spot so other animals do not pick it.
                _hidingspot.HideChild = this;
                _hidingspot.Occupied = true;

                return true;
            }

            return false;
        }
        #endregion

        #region Avoidance
        /// <summary>
        /// Calculates our true velocity by measuring position changes over fixed time
        /// </summary>
        protected float CalculateTrueVelocity()
        {
            // measure our velocity
            Vector3 trueVelocity = (transform.position - _lastPosition) / FixedTime.TimeStep(this);
            _lastPosition = transform.position;
            return trueVelocity.magnitude;
        }

        /// <summary>
        /// Steers our LandAnimal away from our last closest player
        /// </summary>
        protected void NewAvoidWaypoint(float dist = 4f, float zigzag = 0f)
        {
            _stuckWaypointTime = 0;

            // Assumes at least one player exists; with none, the next line dereferences null.
            IPlayer player = PlayerUtilities.FindClosestPlayer(transform.position, float.PositiveInfinity);

            Vector3 playerDirection = transform.position - player.transform.position;

            // balance out our animals current direction with the direction away from the player
            Vector3 lookDirection = Vector3.Lerp(transform.forward, playerDirection.normalized, 0.8f);

            // Zigzag adds a random sideways offset of up to that many units either way.
            _waypointPosition = transform.position + lookDirection.normalized * dist + transform.right * Random.Range(-zigzag, zigzag);
        }

        /// <summary>
        /// Register a new explore at a certain distance
        /// </summary>
        protected void NewExploreWaypoint(float dist)
        {
            _stuckWaypointTime = 0;

            // If I'm facing up or down the path i'm heading in should also be up or down 
            float randomDir = Random.value < 0.5 ? 1 : -1;

            // interpolate between the looking direction and our random target
            Vector3 wanderDirection = Vector3.Lerp(transform.forward, Random.insideUnitSphere * randomDir, 0.4f);
            _waypointPosition = transform.position + wanderDirection * dist;
        }
        #endregion

        #region Hiding

        /// <summary>
        /// Registers a new hide waypoint
        /// </summary>
        protected void NewHideWaypoint()
        {
            // With no chosen spot the old waypoint is kept.
            if (!_hidingspot)
            {
                return;
            }

            _stuckWaypointTime = 0;

            _waypointPosition = _hidingspot.transform.position;
        }

        #endregion
        #region Chasing

        protected void NewChaseWaypoint(Vector3 targetPosition)
        {
            _waypointPosition = targetPosition;
            _stuckWaypointTime = 0;
        }

        protected void NewChaseWaypoint(Vector3 targetPosition, float waypointDistance, float closeness = 1)
        {
            // First do our current height
            targetPosition.y = transform.position.y;
            Vector3 toTarget = targetPosition - transform.position;

            // Calculate the maximum distance we should move to the target
            float dist = Mathf.Clamp(toTarget.magnitude - closeness, 0.01f, float.PositiveInfinity);

            // Determine our final distance from the animal
            float waypointDist = Mathf.Min(dist, waypointDistance);

            _waypointPosition = transform.position + toTarget.normalized * waypointDist;
            _stuckWaypointTime = 0;
        }

        #endregion

        #endregion

        #region Checks

        /// <summary>
        /// HideSpot validator to match the signature, could expand upon but get the goods first
        /// </summary>
        protected bool ValidateLandingSpot(HidingSpot hidingSpot)
        {
            IPlayer player = PlayerUtilities.FindClosestPlayer(transform.position, 20);

            // if the player is found, they're too close
            return player.IsNullOrDestroyed();
        }

        /// <summary>
        /// Checks how long this animal has been out of bounds and adjust course / execute killswitch if it needs to be done
        /// </summary>
        protected void CheckBounds()
        {
            // Out of bounds!!!
            if (transform.position.y < minExploreHeight
                  || transform.position.y > maxExploreHeight)
            {
                _outOfBoundsTimer = _outOfBoundsTimer + FixedTime.TimeStep(this);

                // Steer toward a safe position asap if we are outside set bounds, if it exists!
                if (_inBoundsPosition.y > minExploreHeight
                        && _inBoundsPosition.y < maxExploreHeight)
                {
                    _waypointPosition = _inBoundsPosition;
                    return;
                }

                // No hiding spot? Search for one that is level with our height and reduce bounds if one is found
                if (!CurrentState.Equals(LandAnimalState.Hide) && FindHidingSpot(float.PositiveInfinity))
                {
                    CurrentState = LandAnimalState.Hide;
                }

                // Cant find anything, just ignore our max height until we have a valid spot???
                else if (_inBoundsPosition.y > minExploreHeight
                        && _inBoundsPosition.y < maxExploreHeight)
                {
                    _waypointPosition = _inBoundsPosition;
                }

                // Killswitch if an animal has trouble
                if (_outOfBoundsTimer > 30f)
                {
                    CurrentState = LandAnimalState.Idle;

                    if (FindHidingSpot(float.PositiveInfinity) && _hidingspot)
                    {
                        transform.position = _hidingspot.transform.position;
                    }
                }
            }

            // We're in bounds! we can record for later use
            else
            {
                _lastBoundsTimer = _lastBoundsTimer + FixedTime.TimeStep(this);

                // Reset our in bounds location periodically
                if (_lastBoundsTimer > 10)
                {
                    _lastBoundsTimer = 0;
                    if (transform.position.y > minExploreHeight)
                    {
                        if (transform.position.y < maxExploreHeight)
                        {
                            _inBoundsPosition = transform.position;
                        }
                    }
                }

                _outOfBoundsTimer = 0;
            }
        }

        /// <summary>
        /// Checks if the LandAnimal is stuck due to avoidance and tries to course correct
        /// </summary>
        protected void CheckIfStuck()
        {
            // Increase how long we've been steering for
            _stuckWaypointTime = _stuckWaypointTime + FixedTime.TimeStep(this);

            // Check if we're stuck with nothing to avoid
            if (_controllerVelocity < 0.1f)
            {
                // If we've been in a stuck state for long enough, give up
                _velocityStuckTimer = _velocityStuckTimer + FixedTime.TimeStep(this);
            }
            // We didnt time out! Huzzah!
            else
            {
                _velocityStuckTimer = 0;
            }

            // Reset the stuck state and rotate the animal
            if (_velocityStuckTimer > 2.5f)
            {
                _velocityStuckTimer = 0;
                transform.Rotate(0, 180, 0);
                NewExploreWaypoint(5);
            }

            // bail out if we've been going too long without finding our spot
            if (_stuckWaypointTime > 15)
            {
                NewExploreWaypoint(5);
            }
        }
        #endregion

        #region Sensor Shit

        /// <summary>
        /// Finds the closest player to an animal and assigns values
        /// </summary>
        protected void SEARCH_FOR_PLAYER()
        {
            closestPlayer = PlayerUtilities.FindClosestPlayer(transform.position, float.PositiveInfinity);

            // Stays infinite when no player is found, so distance checks fail.
            distanceToClosestPlayer = float.PositiveInfinity;

            // assign only if valid player; 
            if (!closestPlayer.IsNullOrDestroyed())
            {
                distanceToClosestPlayer = (transform.position - closestPlayer.transform.position).magnitude;
            }
        }

        /// <summary>
        /// Checks if an animal can see a player max 100 degrees fov
        /// </summary>  
        protected bool CAN_SEE_PLAYER(IPlayer player)
        {
            float maxAngle = 100;
            RaycastHit raycastHit;

            Vector3 origin = transform.position + transform.up * _avoidanceRayYOffset;

            // Within 100 degrees either side of forward, a 200 degree cone.
            if (Vector3.Angle(player.transform.position - origin, transform.forward) <= maxAngle)
            {
                // The player is seen only if nothing on the avoidance mask blocks the line.
                if (!Physics.Linecast(origin, player.transform.position, out raycastHit, _avoidanceMask, QueryTriggerInteraction.Ignore))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Steers an animal horizontally to avoid colliding with the terrain.  
        /// Only works for relatively smooth terrain and close to ground
        /// because the algorithm does NOT take vertical velocity in account
        /// to determine the "speed" of the animal's advance.  It ~means
        /// the animal can only repeat a smooth horizontal curve motion.
        /// </summary>
        protected void SteerAvoidance()
        {
            //The next are for optimization purpose
            //When I don't want to rotate while checking
            if (avoidanceCheckRateTimer != 0 && avoidanceCheckRateTimer < AvoidanceCheckRate)
            {
                avoidanceCheckRateTimer = avoidanceCheckRateTimer + FixedTime.TimeStep(this);
                return;
            }
            avoidanceCheckRateTimer = 0.01f;
            RaycastHit hit;

            // Store our forward direction which is the same as moving right now
            Vector3 fw = transform.forward;

            // Add our y offset so we check from the right height
            Vector3 checkOrigin = transform.position + transform.up * _avoidanceRayYOffset;

            // Our ray direction which we will continually adjust
            Vector3 rayDirection = Quaternion.AngleAxis(0, transform.up) * fw;

            // Long Raycast for corner detection
            Vector3 checkEndpoint = Vector3.zero;

            // See if we collided on either ray
            bool collidedLeft = false;
            bool collidedRight = false;
            bool collidedLong = false;

            // How much we should avoid on either side
            float weightLeft = 0f;
            float weightRight = 0f;

            // How far away from a collision on either side
            float wideRayAngleAdjustment = 25;
            float maxAvoidanceDelta = 0.25f;
            rayDirection = Quaternion.AngleAxis(wideRayAngleAdjustment, transform.up) * fw;
            checkEndpoint = checkOrigin + rayDirection * wideRayDistance;

            // Send 25 degrees left raycast
            if (Physics.Raycast(checkOrigin, rayDirection, out hit, wideRayDistance, _avoidanceMask, QueryTriggerInteraction.Ignore))
            {
                // Calculate hit interpolation between 0 and a condition
                weightLeft = Mathf.Lerp(-maxAvoidanceDelta, 0f, hit.distance / (wideRayDistance));
                collidedLeft = true;
            }

            // If we are off a cliff or near bounds, hit it!
            if ((checkEndpoint.y < minExploreHeight && transform.position.y > minExploreHeight)
                  || (checkEndpoint.y > maxExploreHeight && transform.position.y < maxExploreHeight))
            {
                weightLeft = -maxAvoidanceDelta;
                collidedLeft = true;
            }

            // repeat for 25 degrees right
            rayDirection = Quaternion.AngleAxis(-wideRayAngleAdjustment, transform.up) * fw;
            checkEndpoint = checkOrigin + rayDirection * wideRayDistance;
            if (Physics.Raycast(checkOrigin, rayDirection, out hit, wideRayDistance, _avoidanceMask, QueryTriggerInteraction.Ignore))
            {
                weightRight = Mathf.Lerp(maxAvoidanceDelta, 0f, hit.distance / (wideRayDistance));
                collidedRight = true;
            }

            // If we are off a cliff or near bounds, hit it!
            if ((checkEndpoint.y < minExploreHeight && transform.position.y > minExploreHeight)
                  || (checkEndpoint.y > maxExploreHeight && transform.position.y < maxExploreHeight))
            {
                weightRight = maxAvoidanceDelta;
                collidedRight = true;
            }

            // Send a 2m forward raycast for corner detection
            rayDirection = Quaternion.AngleAxis(0, transform.up) * fw;
            checkEndpoint = checkOrigin + rayDirection * longRayDistance;
            if (Physics.Raycast(checkOrigin, rayDirection, out hit, longRayDistance, _avoidanceMask, QueryTriggerInteraction.Ignore)
                || (checkEndpoint.y > maxExploreHeight && transform.position.y < maxExploreHeight))
            {
                // Both left and right are in effect, this means we're at a dead end
                if (weightRight == 0 && weightLeft == 0)
                {
                    // Just check which side our hit is on and steer in the opposite direction
                    weightLeft = Mathf.Lerp(-1, 0, hit.distance / longRayDistance);
                }
                collidedLong = true;
            }

            // Terrain Normal Testing
            Vector3 normalCheckOrigin = checkOrigin + transform.forward * wideRayDistance;
            rayDirection = -transform.up;
            float maxAvoidanceDistance = 3f;
            bool avoidance = true;
            // Ground found within 3 units below a point ahead means no drop-off; otherwise it
            // forces a turn.
            if (Physics.Raycast(normalCheckOrigin, rayDirection, out hit, maxAvoidanceDistance, _groundNormalMask, QueryTriggerInteraction.Ignore))
            {
                avoidance = false;
            }

            // Steer that mf
            if (collidedLeft || collidedRight || collidedLong || avoidance)
            {
                // If our left and right canceled out, just steer
                if (collidedLeft && collidedRight)
                {
                    // If we are facing a relative left turn, do a right
                    if (transform.InverseTransformPoint(_waypointPosition).x > 0)
                    {
                        weightLeft = 0;
                        weightRight = 1;
                    }
                    // otherwise
                    else
                    {
                        weightLeft = -1;
                        weightRight = 0;
                    }

                }

                // A missing ground ahead overrides everything and forces the same fixed turn.
                if (avoidance)
                {
                    weightLeft = 1;
                    weightRight = 0;
                }

                // Expand potential weight
                float avWeight = weightLeft + weightRight;

                int expansionRange = 2;

                // Determine where we want to move
                Vector3 avoidanceFinal = fw * expansionRange + transform.right * expansionRange * avWeight;

                // Redirect away from collision
                _waypointPosition = transform.position + avoidanceFinal;
            }

            // Slow down our look rotation if we are too close on either side 
            float abWeights = (Mathf.Abs(weightRight) + weightRight) * 100;
            float targetMultiplier = 1 - Mathf.Clamp(abWeights, 0, 0.5f);
            // Eases toward the target faster as current speed rises.
            breakingMultiplier = Mathf.Lerp(breakingMultiplier, targetMultiplier, FixedTime.TimeStep(this) * (1 + _currentSpeed));
        }
        #endregion
    }
}
