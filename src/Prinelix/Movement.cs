/*
 * Drives a first-person player through a CharacterController: Update samples input each frame, and
 * a FixedUpdate step measures the ocean surface, classifies the player as walking, swimming,
 * falling, on a ladder, on a ledge, on a platform or in a vehicle, builds a target velocity for
 * that state and moves the controller. The Check methods set shared flags such as grounded,
 * inWater, falling and the climbing flags, and the Do methods read them in the same or the next
 * step, so the call order in FixedUpdate matters. SetPlayer must run before the updates, because
 * most paths read the player's input, camera and statistics. A ledge climb disables the controller
 * and raises IsBusy until FinishLedgeClimb undoes both. Save and Load persist only the transform
 * and the crouch state.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;


namespace Prinelix
{
    /// <summary>
    /// All motion goes through the required CharacterController. Awake overrides its radius, slope
    /// limit, step offset and skin width, so inspector values for those are replaced at startup.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class Movement : MonoBehaviour, INeedPlayerComponent, ISaveable
    {
        #region Member Variables

        /// <summary>
        /// Serialized base set of constraint flags. The Underwater and Floating bits are rewritten
        /// from the water state on every read of UsingContraints, and the other bits keep their
        /// inspector values.
        /// </summary>
        [BitMask(typeof(UsingConstraint))] [SerializeField]
        private UsingConstraint _usingContraints;

        public UsingConstraint UsingContraints
        {
            // Syncs the two water bits before returning, so a read always matches inWater and
            // isFloating at that moment. For example, inWater true and isFloating false gives
            // Underwater set and Floating cleared.
            get
            {
                // Apply required constraints
                if (inWater)
                {
                    _usingContraints |= UsingConstraint.Underwater;
                }
                else
                {
                    _usingContraints &= ~UsingConstraint.Underwater;
                }

                if (isFloating)
                {
                    _usingContraints |= UsingConstraint.Floating;
                }
                else
                {
                    _usingContraints &= ~UsingConstraint.Floating;
                }

                return _usingContraints; 
            }
        }

        private CharacterController _characterController;

        public CharacterController CharacterController
        {
            // Fetches the component lazily when the field is empty or its object was destroyed
            // (Unity's bool test on objects), so reads before Awake still get a controller.
            get
            {
                if (!_characterController)
                {
                    _characterController = GetComponent<CharacterController>();
                }
                return _characterController;
            }
            // Replaces the controller used everywhere else, since the other methods read the same
            // backing field directly.
            set => _characterController = value; 
        }

        /// <summary>
        /// Gates sprinting on land and fast swimming. DoSprint and DoSwim both require it together
        /// with the sprint input.
        /// </summary>
        public bool CanSprint { get; set; }
        private bool _debug;

        /// <summary>
        /// Busy counter, incremented when a ledge climb starts and decremented when it finishes.
        /// While it tests true, input is cleared, the camera yaw is not applied, AddVelocity is
        /// ignored, and jumping, crouching and sprinting are skipped.
        /// </summary>
        public Condition IsBusy;

        /// <summary>
        /// True only when in water without floating. CheckLedge uses it to refuse ledge climbs from
        /// under the surface.
        /// </summary>
        public bool IsUnderwater => inWater && !isFloating;

        /// <summary>
        /// Taken from the player's input in SetPlayer. CheckMovingPlatform turns dragging off while
        /// the player stands on the body being dragged.
        /// </summary>
        private IDragger _dragger;
        private IHolder _holder;

        /// <summary>
        /// Capsule centre offset from the transform, used as the origin of the up, down and
        /// platform sphere casts.
        /// </summary>
        protected Vector3 PlayerPosition => transform.position + _characterController.center;

        [SerializeField]
        private LayerMask clipMask;

        /// <summary>
        /// Skill source credited by CheckAndIncreasePhysicalSkills, which is called only from
        /// DoSwim.
        /// </summary>
        private PlayerSkills.ExpSource _skillExpSource = PlayerSkills.ExpSource.SWIMMING;

        /// <summary>
        /// Seconds left before the next skill award. It counts down once per call and resets to one
        /// second after an award.
        /// </summary>
        private float physicalSkillCheckTimer = 1f;

        #endregion
        
        #region Movement Variables

        /// <summary>
        /// Speed multiplier for the current state. DoSprint, DoCrouch, CheckSpeed, DoSwim and the
        /// ladder code rewrite it before a velocity is scaled by it.
        /// </summary>
        private float _playerSpeed; // The actual speed of the player

        private float _playerFloatOffset;

        /// <summary>
        /// Recomputed by CheckInWater from the capsule centre against the surface. ClimbLedge and
        /// DoVehicle force it false.
        /// </summary>
        public bool inWater;

        /// <summary>
        /// In water with the camera above the surface, unless the player looks down past 25 degrees
        /// while pressing forward.
        /// </summary>
        public bool isFloating;

        /// <summary>
        /// Taken from the Below flag of the last CharacterController.Move, so when the Check
        /// methods read it, it describes the previous physics step.
        /// </summary>
        public bool grounded;

        /// <summary>
        /// DoCrouch clears this and sets it again only while crouch is held or toggled on. It also
        /// selects the shorter controller height.
        /// </summary>
        public bool crouched;

        public bool sprinting;

        /// <summary>
        /// Cleared at the start of each physics step that gets past the early returns, and set by
        /// CheckSliding when the ground is too steep.
        /// </summary>
        public bool sliding;

        /// <summary>
        /// Becomes true after more than 0.3 s airborne. The next landing in DoMove, DoSwim or on a
        /// ladder clears it and runs DoLand.
        /// </summary>
        public bool falling;

        /// <summary>
        /// IntroSceneSetup clears this. When it is false, CheckJump never jumps and CheckLadder
        /// stops releasing the ladder view clamping.
        /// </summary>
        public bool canJump = true;

        /// <summary>
        /// Wave height at the player's x,z plus the float offset and a small bob, refreshed before
        /// CheckInWater in each physics step.
        /// </summary>
        private float _oceanHeight;

        /// <summary>
        /// True when the point half a standing height below the transform is under the surface.
        /// With the transform at 0.5 and the surface at 0, 0.5 - 0.9 = -0.4 &lt; 0. CheckSpeed
        /// slows walking with it.
        /// </summary>
        public bool touchingWater;

        /// <summary>
        /// Velocity the controller is moved by. Gravity accumulates in its y component across steps
        /// until a state method overwrites it.
        /// </summary>
        private Vector3 _targetVelocity = Vector3.zero;

        /// <summary>
        /// Latest collision normal with y made positive. It feeds the slope limit, the slide
        /// direction and the speed scaling on slopes.
        /// </summary>
        private Vector3 groundNormal;

        /// <summary>
        /// Yaw-only camera rotation, applied to the transform at the end of FixedUpdate unless
        /// busy. The ladder code replaces it with the ladder-facing rotation.
        /// </summary>
        private Quaternion _controllerRotation;

        /// <summary>
        /// Height where the last fall began. DoLand compares the landing height with it to decide
        /// fall damage.
        /// </summary>
        private float _fallStartLevel;

        /// <summary>
        /// Speeds in units per second for each state. IntroSceneSetup lowers several of them, and
        /// CheckSpeed and broken bones reduce the active speed at run time.
        /// </summary>
        private float walkSpeed = 3.0f;

        private float walkBackwardSpeed = 2.0f;

        private float runSpeed = 5.5f;

        private float crouchSpeed = 1.5f;

        private float swimSpeed = 2.5f;

        private float swimBackwardSpeed = 1.5f;

        private float diveSpeed = 2.5f;

        private float slideSpeed = 5.0f;

        private float ladderClimbSpeed = 0.8f;

        private float swimFastSpeed = 4f;

        private float diveFastSpeed = 4f;

        /// <summary>
        /// Standing capsule height. SetControllerHeight derives the centre offset from the
        /// difference to this value, and touchingWater uses half of it.
        /// </summary>
        private float _playerControllerHeight = 1.8f;

        private float _crouchControllerHeight = 1.2f;

        private float _swimHeight = 1.2f;

        /// <summary>
        /// Upward starting speed of a jump rather than a height. Gravity of -18 cancels it in about
        /// 8/18 ≈ 0.44 s, and water jumps use 75 percent of it, which is 6.
        /// </summary>
        private float _jumpHeight = 8.0f;

        /// <summary>
        /// Seconds required between jumps. The cooldown timer only advances on steps where
        /// CheckJump runs, so time spent falling does not count toward it.
        /// </summary>
        private float _jumpInterval = 0.5f; // Cooldown between jumps

        /// <summary>
        /// Added to the vertical target velocity on each step the player is out of water and not
        /// climbing.
        /// </summary>
        private float _gravity = -18.0f;

        /// <summary>
        /// Downward part of the walking velocity, multiplied by the speed (walking at 3 gives
        /// -2.25). It keeps the capsule pressed onto the ground, so Move keeps reporting a Below
        /// collision over bumps and down slopes.
        /// </summary>
        private float _antiBumpFactor = .75f;

        /// <summary>
        /// Distance kept from a tree trunk's axis while climbing it. Jumping off any ladder pushes
        /// the player back by twice this distance.
        /// </summary>
        private float _treeSnapOffset = 0.45f;

        /// <summary>
        /// Distance kept from an ordinary ladder's pivot.
        /// </summary>
        private float _ladderSnapOffset = 0.3f;

        /// <summary>
        /// Half the controller height plus the skin width, taken once in Awake. The up and down
        /// casts subtract the radius, so they reach just past the capsule ends.
        /// </summary>
        private float _ccRayDistance;

        /// <summary>
        /// Starts at the jump interval, so the first jump is allowed at once.
        /// </summary>
        private float _jumpCooldownTimer;

        /// <summary>
        /// Seconds spent airborne. It is reset when grounded, swimming or on a ladder.
        /// </summary>
        private float _inAirTime;

        /// <summary>
        /// Velocity measured from the actual position change over the physics step. It therefore
        /// includes platform carry and collisions, not just the requested motion.
        /// </summary>
        private Vector3 calculatedVelocity;

        private Vector3 _previousPosition;

        /// <summary>
        /// External pushes from AddVelocity. They add up and fade toward zero each step.
        /// </summary>
        private Vector3 _extraVelocity;

        /// <summary>
        /// Platform velocity inherited at jump time and added to every move until the next landing.
        /// </summary>
        private Vector3 _extraJumpVelocity;

        /// <summary>
        /// With auto walk on, a quick double tap of forward locks full forward input until the back
        /// key is pressed.
        /// </summary>
        private bool _autoWalk = true;

        #endregion
        
        #region Platforms

        /// <summary>
        /// Set when the ground under the player is tagged Terrain and the player is out of water.
        /// </summary>
        public bool terrainGrounded;

        /// <summary>
        /// Platform under the player. CheckMovingPlatform clears it and detects it again after each
        /// move.
        /// </summary>
        public Transform activePlatform;

        private MovingPlatform _previousPlatform;

        /// <summary>
        /// Player position in world space and in the platform's local space, both recorded after
        /// the move. The next step moves the player by how far the platform has carried that local
        /// point.
        /// </summary>
        private Vector3 _activeGlobalPlatformPoint;

        private Vector3 _activeLocalPlatformPoint;

        /// <summary>
        /// True only when the platform was found by this step's cast. FixedUpdate carries the
        /// player only while it is set.
        /// </summary>
        private bool _activePlatformSucess;

        #endregion
        
        #region Ladders

        /// <summary>
        /// Ladder the player is near or on. This class only ever clears it, and CheckLadder decides
        /// whether it can be climbed.
        /// </summary>
        public Ladders activeLadder;

        private bool _climbingLadder; // Are we currently climbing/moving on the ladder?

        /// <summary>
        /// Recomputed by CheckLadder. When it is false, any ongoing climb stops.
        /// </summary>
        private bool _canClimbLadder;

        public bool ClimbingLadder
        {
            get => _climbingLadder;
            set => _climbingLadder = value;
        }

        /// <summary>
        /// Rotation facing the ladder, computed when the climb starts and reused as the controller
        /// rotation on later climbing steps.
        /// </summary>
        private Quaternion _ladderRot;

        #endregion
        
        #region Ledges

        /// <summary>
        /// True from ClimbLedge until FinishLedgeClimb. While it is set, the controller is disabled
        /// and FixedUpdate returns before moving.
        /// </summary>
        private bool _climbingLedge;
        public bool ClimbingLedge => _climbingLedge;

        /// <summary>
        /// Set by CheckLedge when the player is below a level ledge and facing it.
        /// </summary>
        private bool _canClimbLedge;

        /// <summary>
        /// This class only clears it, in FinishLedgeClimb and ResetChecks.
        /// </summary>
        public Player_Ledge activeLedge;

        /// <summary>
        /// Ledge passed to ClimbLedge, kept so FinishLedgeClimb knows where to land. It is null for
        /// ladder-top climbs.
        /// </summary>
        private Player_Ledge _ledgeClimbed;

        #endregion
        
        #region Vehicles

        // Vehicles
        public IVehicle Vehicle;

        #endregion

        /// <summary>
        /// Raised once per started ledge climb, after the player has been moved to the climb
        /// position.
        /// </summary>
        public event Action ClimbedLedge;
        
        protected virtual void OnClimbedLedge()
        {
            ClimbedLedge?.Invoke();
        }

        /// <summary>
        /// Raised after the jump's upward speed has been set.
        /// </summary>
        public event Action Jumped;
        
        protected virtual void OnJumped()
        {
            Jumped?.Invoke();
        }

        /// <summary>
        /// Raised with Water or Ground. Landings that end higher than the fall start, or that
        /// happen while climbing, raise nothing.
        /// </summary>
        public event Action<LandType> Landed;

        protected virtual void OnLanded(LandType land)
        {
            Landed?.Invoke(land);
        }

        /// <summary>
        /// Raised only when ClimbAvailable actually changes, with the new value.
        /// </summary>
        public event Action<bool> ClimbChanged;

        protected virtual void OnClimbChanged(bool value)
        {
            ClimbChanged?.Invoke(value);
        }

        #region Input Variables
        /// <summary>
        /// When set, Update skips all input and FixedUpdate only aligns the rotation, so the
        /// controller is never moved here.
        /// </summary>
        public bool GodMode;
        
        private float _inputX;
        
        private float _inputY;
        
        /// <summary>
        /// Scales the input so a full diagonal has length 1 instead of about 1.414. It is zero
        /// while input is cleared.
        /// </summary>
        private float _inputModifyFactor;
        
        private bool _inputJumpPress;
        
        /// <summary>
        /// Used instead of the press when a ledge or ladder can be climbed.
        /// </summary>
        private bool _inputJumpPressUp;
        
        private bool _inputCrouch;

        private bool _inputCrouchPress;

        private bool _inputSprint;

        private bool _inputSprintPress;
        
        /// <summary>
        /// Jump held down. It also serves as the climb input and as the swim-up input when diving.
        /// </summary>
        private bool _inputClimb;
        
        /// <summary>
        /// How long Jump has been held. Climbing a ledge or mounting a ladder needs more than 0.3
        /// s.
        /// </summary>
        private float _inputClimbDownTime;

        /// <summary>
        /// A second forward press within 0.2 s of the first counts as a double tap, for example
        /// presses at 5.00 s and 5.15 s.
        /// </summary>
        const float DOUBLE_TAP_TIME = 0.2f;

        private float _lastTapTime;

        /// <summary>
        /// Effective sprint state after toggle handling. DoSprint and DoSwim read this rather than
        /// the raw button.
        /// </summary>
        private bool _sprintButtonDown;

        private bool _sprintToggle;

        private bool _doubleTap;

        /// <summary>
        /// Effective crouch state after toggle handling.
        /// </summary>
        private bool _crouchButtonDown;

        private bool _crouchToggle;

        public bool CrouchToggle
        {
            get => _crouchToggle;
            set => _crouchToggle = value;
        }
        
        #endregion

        /// <summary>
        /// Set only through SetPlayer, which must run before the first Update or FixedUpdate that
        /// gets past the loading and god mode checks.
        /// </summary>
        private IPlayer _player;

        IPlayer INeedPlayerComponent.Player => _player;

        [SerializeField]
        private UnityEvent _onReachedShore;

        public UnityEvent OnReachedShore => _onReachedShore;

        private bool _reachedShoreCheck;

        private bool _climbAvailable;

        protected bool ClimbAvailable
        {
            get => _climbAvailable;
            set
            {
                // Comparing first means listeners hear only real changes; setting true while
                // already true raises nothing.
                if (_climbAvailable != value)
                {
                    _climbAvailable = value;
                    OnClimbChanged(_climbAvailable);
                }
            }
        }

        /// <summary>
        /// Configures the capsule before anything moves it. With detectCollisions off, other bodies
        /// don't collide with the capsule, while Move still collides with the world.
        /// </summary>
        private void Awake()
        {
            _characterController = GetComponent<CharacterController>();
            _characterController.radius = 0.25f;
            _characterController.slopeLimit = 60.0f;
            _characterController.stepOffset = 0.2f;
            _characterController.skinWidth = 0.03f;
            _characterController.detectCollisions = false;
            _ccRayDistance = _characterController.height * 0.5f + _characterController.skinWidth;

            _playerSpeed = walkSpeed;
            _jumpCooldownTimer = _jumpInterval;
        }

        /// <summary>
        /// Subscribes to option changes and applies the current options once.
        /// </summary>
        void Start()
        {
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
            LoadOptions();
        }

        /// <summary>
        /// Caches the dragger from the same player, so calling again with another player swaps
        /// both.
        /// </summary>
        public void SetPlayer(IPlayer player)
        {
            _player = player;
            _dragger = _player.GameInput.Dragger;
        }

        /// <summary>
        /// Clears the event subscribers and removes the options listener that Start added.
        /// </summary>
        private void OnDestroy()
        {
            ClimbedLedge = null;
            Jumped = null;
            Landed = null;
            ClimbChanged = null;
            
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        /// <summary>
        /// Reads the toggle modes from the input options. Turning auto walk off also drops an
        /// active double-tap lock, so forward input comes from the axis again.
        /// </summary>
        public void LoadOptions()
        {
            _crouchToggle = Options.InputSettings.CrouchToggle == Quality_OFF_ON.ON;
            _sprintToggle = Options.InputSettings.SprintToggle == Quality_OFF_ON.ON;
            _autoWalk = Options.InputSettings.AutoWalk == Quality_OFF_ON.ON;
            if (!_autoWalk)
            {
                _doubleTap = false;
            }

            Debug.Log("Movement:: Loaded settings");
        }

        private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        public float GetHorizontalInput()
        {
            return _player.Input.GetAxis(RewiredAction.Move_Horizontal);
        }

        public float GetVerticalInput()
        {
            // A double tap forces full forward input regardless of the axis, until DoAutoMove
            // clears it.
            return _doubleTap ? 1 : _player.Input.GetAxis(RewiredAction.Move_Vertical);
        }

        private Quaternion GetRotation()
        {
            // Only the camera's yaw is used, so looking up or down never tilts the body.
            return Quaternion.Euler(new Vector3(0, _player.PlayerCamera.transform.eulerAngles.y, 0));
        }

        #region PreChecks

        /// <summary>
        /// Returns GodMode. True makes Update skip input and FixedUpdate run only DoDevMode.
        /// </summary>
        private bool CheckDevMode()
        {
            if (GodMode)
            {
                return true;
            }

            return false;
        }

        public bool CheckVehicle()
        {
            // When this is true, FixedUpdate runs DoVehicle instead of any on-foot state.
            return !BravaNia.IsNullOrDestroyed(Vehicle);
        }
        
        #endregion

        #region Checks
        
        /// <summary>
        /// Runs after the move. It detects what the player stands on, marks terrain, platforms and
        /// dragged bodies, then stores the platform-relative position used to carry the player on
        /// the next step.
        /// </summary>
        void CheckMovingPlatform()
        {
            // Keeps the MovingPlatform of the previous step's platform before the field is
            // cleared, so it can receive OnExit if no platform is found now.
            if (activePlatform && _previousPlatform != activePlatform)
            {
                _previousPlatform = activePlatform.GetComponent<MovingPlatform>();
            }

            _activePlatformSucess = false;
            activePlatform = null;
            // Dragging is re-enabled on every call and disabled again below only when the player
            // stands on the dragged body.
            _dragger.CanDrag = true;

            RaycastHit hitInfo;
            // Casts only when grounded and not climbing, starting at the capsule centre and
            // reaching 2 units down.
            if (grounded && Physics.SphereCast(PlayerPosition, _characterController.radius, -transform.up, out hitInfo,
                2, clipMask.value, QueryTriggerInteraction.Ignore) && !_climbingLedge && !_climbingLadder)
            {
                if (hitInfo.collider.gameObject.CompareTag("Terrain") && !inWater)
                {
                    terrainGrounded = true;

                    if (!_reachedShoreCheck)
                    {
                        _reachedShoreCheck = true;
                        OnReachedShore?.Invoke();
                    }
                }
                else if (hitInfo.rigidbody)
                {
                    // Bodies tagged Raft become the active platform. Other rigidbodies only affect
                    // dragging.
                    bool isTrain = hitInfo.rigidbody.CompareTag("Raft");

                    if (isTrain)
                    {
                        Transform t = hitInfo.rigidbody.transform;
                        MovingPlatform prevPlatform = t.GetComponent<MovingPlatform>();

                        activePlatform = t;
                        _activePlatformSucess = true;
                        if (!prevPlatform.Calibrated)
                        {
                            prevPlatform.OnEnter();
                        }
                    }

                    // If the rigidbody under the player is the one being dragged, dragging is
                    // turned off for this step.
                    if (_dragger.Draggable != null)
                    {
                        Rigidbody r = _dragger.Draggable.rigidbody;
                        if (r == hitInfo.rigidbody)
                        {
                            _dragger.CanDrag = false;
                        }
                    }
                }
            }

            // Both points are taken at the same position. On the next step, the difference between
            // the carried local point and this global point is exactly the platform's motion: a
            // raft moving 0.1 along x moves the player 0.1 along x.
            if (activePlatform)
            {
                _activeGlobalPlatformPoint = transform.position;
                _activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
            }
            else if (_previousPlatform && (_previousPlatform != activePlatform))
            {
                _previousPlatform.OnExit();
                _previousPlatform = null;
            }
        }

        /// <summary>
        /// Decides inWater from the capsule centre against the surface, and isFloating from the
        /// camera height.
        /// </summary>
        void CheckInWater()
        {
            float currentPlayerPositionY = transform.position.y + _characterController.center.y;

            bool playerAboveWater = _player.PlayerCamera.transform.position.y > _oceanHeight;
            bool playerGrounded = grounded;

            // A hit just below also counts as grounded for this test, even if the last Move did
            // not report one.
            if (CheckCollisionDown())
            {
                playerGrounded = true;
            }

            inWater = false;
            // The capsule centre at or below the surface means in water, for example a centre at
            // 0.95 with the surface at 1.0.
            if (currentPlayerPositionY <= _oceanHeight)
            {
                inWater = true;
            }
            else if (playerGrounded && playerAboveWater)
            {
                inWater = false;
            }

            isFloating = false;
            // Floating means the camera is above the surface. Looking down more than 25 degrees
            // while pushing forward switches to diving.
            if (inWater)
            {
                if (playerAboveWater)
                {
                    isFloating = true;
                }

                // Dive down if player looking down
                if (_player.PlayerCamera.MouseLook.RotationY > 25.0f && _inputY > 0)
                {
                    isFloating = false;
                }
            }

            touchingWater = transform.position.y - _playerControllerHeight * 0.5f < _oceanHeight;
        }

        void CheckOceanHeight()
        {
            // Samples the Ceto ocean's wave height under the player, then adds a cosine bob of
            // ±0.1 with a period of about 3.14 s (2π / 2), so the surface rises and sinks gently
            // even on calm water.
            _oceanHeight = Ceto.Ocean.Instance.QueryWaves(transform.position.x, transform.position.z) +
                           _playerFloatOffset;
            _oceanHeight += Mathf.Cos(Time.time * 2f) * 0.1f;
        }

        bool CheckCollisionUp()
        {
            // Casts a sphere of the capsule radius up from the centre to about the capsule top, so
            // it is true when anything on clipMask is overhead.
            return Physics.SphereCast(new Ray(PlayerPosition, transform.up),
                _characterController.radius, _ccRayDistance - _characterController.radius, clipMask.value,
                QueryTriggerInteraction.Ignore);
        }

        bool CheckCollisionDown()
        {
            // Same cast pointing down, reaching about the capsule bottom.
            return Physics.SphereCast(new Ray(PlayerPosition, -transform.up),
                _characterController.radius, _ccRayDistance - _characterController.radius, clipMask.value,
                QueryTriggerInteraction.Ignore);
        }

        bool CheckBrokenBones()
        {
            return _player.Statistics.HasStatusEffect(StatusEffect.BROKEN_BONES);
        }

        void OnControllerColliderHit(ControllerColliderHit hit)
        {
            // Taking the absolute y makes ceiling and underside hits look like floor normals, so
            // slope tests always see an upward-facing normal.
            groundNormal = new Vector3(hit.normal.x, Mathf.Abs(hit.normal.y), hit.normal.z);
        }

        /// <summary>
        /// Awards physical experience at most about once per second of physics time, and only for a
        /// non-zero swim velocity. While the velocity is zero the timer stays at or below zero, so
        /// the award happens on the first moving step.
        /// </summary>
        void CheckAndIncreasePhysicalSkills(Vector3 velocity)
        {
            physicalSkillCheckTimer -= Time.deltaTime;
            if (physicalSkillCheckTimer > 0f)
            {
                return;
            }

            if (velocity == Vector3.zero)
            {
                return;
            }

            if (physicalSkillCheckTimer <= 0f)
            {
                physicalSkillCheckTimer = 1f;
            }
            
            _player.PlayerSkills.AddPhysical(_skillExpSource);
        }

        public Vector3 GetVelocity()
        {
            // Converts the measured velocity back into a per-step displacement.
            return calculatedVelocity * Time.deltaTime;
        }

        public void AddVelocity(Vector3 dir, float force)
        {
            // Pushes are ignored in a vehicle, on a ladder, while busy or on a ledge. Accepted
            // pushes add up and fade in FixedUpdate.
            if (Vehicle != null || _climbingLadder || IsBusy || _climbingLedge)
            {
                return;
            }
            
            _extraVelocity += dir * force;
        }

        public float GetGroundPosition(Vector3 pos, bool controllerOffset = false)
        {
            Vector3 groundPos = pos;
            RaycastHit hit;

            // Sphere-casts 2 units down from pos and returns pos.y unchanged when nothing is hit.
            // With controllerOffset, half the controller height is added, so ground at 3.0 with a
            // height of 1.8 gives 3.9.
            if (Physics.SphereCast(pos, _characterController.radius, -transform.up, out hit, 2, clipMask.value, QueryTriggerInteraction.Ignore))
            {
                groundPos = hit.point;
            }

            return groundPos.y + (controllerOffset ? _characterController.height * 0.5f : 0f);
        }

        /// <summary>
        /// Keeps the capsule bottom where it was by moving the centre down by half the height lost.
        /// Standing at 1.8 with centre 0 puts the bottom at -0.9; crouching at 1.2 gives centre
        /// -0.3 and bottom -0.3 - 0.6 = -0.9.
        /// </summary>
        private void SetControllerHeight(float height)
        {
            transform.position += (transform.up * 0.01f); // offset from floor
            _characterController.height = height;
            _characterController.center = new Vector3(0f, -((_playerControllerHeight - height) / 2f), 0f);
        }

        private bool TooSteep()
        {
            // The cosine of the slope limit minus a margin. With 60 degrees, cos is 0.5, so the
            // limit is 0.45 and ground steeper than about 63 degrees counts as too steep.
            double limit = Mathf.Cos(_characterController.slopeLimit * Mathf.Deg2Rad) - 0.05F;

            if (groundNormal.y < limit)
            {
                return true;
            }

            return false;
        }
        #endregion

        void CalculateVelocity()
        {
            // Measures the actual movement over the physics step. While time is paused, it reports
            // zero and keeps the previous position.
            if (Time.timeScale > 0f)
            {
                // position delta movement
                calculatedVelocity = (transform.position - _previousPosition) / Time.deltaTime;
                _previousPosition = transform.position;
            }
            else
            {
                calculatedVelocity = Vector3.zero;
            }
        }

        #region Unity Updates

        /// <summary>
        /// Samples input every rendered frame for the physics step to consume. It is skipped while
        /// a scene is loading or in god mode.
        /// </summary>
        void Update()
        {
            if (LevelLoader.IsLoadingScene())
            {
                return;
            }

            if (CheckDevMode())
            {
                return;
            }

            if (Time.fixedDeltaTime == 10f)
            {
                return;
            }

            // Auto move runs before input, so a fresh double tap already affects this frame's
            // vertical input.
            DoAutoMove();
            DoInput();
            CheckInputCrouch();
            CheckInputSprint();
            CheckInputClimb();

            // Runs last, so the height follows the crouched, water, ladder and ledge state left by
            // the last physics step.
            CheckControllerHeight();
        }

        void FixedUpdate()
        {
            if (LevelLoader.IsLoadingScene())
            {
                return;
            }

            // Measured before any early return, so velocity is also tracked in god mode and in
            // vehicles.
            CalculateVelocity();

            if (CheckDevMode())
            {
                DoDevMode();
                return;
            }

            if (CheckVehicle())
            {
                DoVehicle();
                return;
            }

            if (Time.fixedDeltaTime == 10f)
            {
                return;
            }

            // Uses the ledge and ladder results from the previous step, because CheckLedge and
            // CheckLadder run further down.
            ClimbAvailable = _canClimbLedge && !_climbingLedge || _canClimbLadder && !_climbingLadder;

            // Both are derived again later in this step: terrainGrounded by CheckMovingPlatform
            // and sliding by CheckSliding.
            terrainGrounded = sliding = false;
            _controllerRotation = GetRotation();

            // Checks
            CheckOceanHeight();
            // Order matters here. The water test needs this step's ocean height, and CheckLedge
            // reads the water state through IsUnderwater.
            CheckInWater();
            CheckFalling();
            CheckLedge();
            // Runs before CheckLadder and the movement branch, so a ledge climb started here is
            // already flagged for them.
            DoClimbLedge();
            CheckLadder();

            // A ladder is mounted by holding Jump for more than 0.3 s at a climbable ladder. Once
            // climbing, the climb continues for as long as the ladder stays climbable.
            bool ladderInput = _canClimbLadder && (_inputClimbDownTime > 0.3f || _climbingLadder);
            if (ladderInput)
            {
                DoClimbLadder();
            }
            else
            {
                // Off the ladder, the character model goes back to its normal position.
                _player.Character.CurrentCharacterPosition = _player.Character.PlayerCharacterPosition;
                if (inWater)
                {
                    DoSwim();
                }
                else if (grounded)
                {
                    DoMove();
                }
                else
                {
                    DoFall();
                }
            }

            // During a ledge climb the controller is disabled and the animation drives the body,
            // so no platform carry, gravity, move or rotation is applied.
            if (_climbingLedge)
            {
                return;
            }

            // Move Player along with the Moving Platform
            if (activePlatform != null && _activePlatformSucess)
            {
                // Where the stored local point is now, after the platform moved since the last
                // step.
                var newGlobalPlatformPoint = activePlatform.TransformPoint(_activeLocalPlatformPoint);
                var moveDistance = (newGlobalPlatformPoint - _activeGlobalPlatformPoint);
                _characterController.Move(moveDistance);
            }

            if (!inWater && !_climbingLadder && !_climbingLedge)
            {
                // Gravity accumulates while airborne. On the ground, DoMove overwrites the whole
                // target velocity each step, so it never builds up there.
                _targetVelocity.y += _gravity * Time.deltaTime; // Apply vertical gravity
            }

            // The three velocities are summed into one move. grounded comes from this move's Below
            // flag and is read by the next step's checks.
            grounded =
                (_characterController.Move((_targetVelocity + _extraVelocity + _extraJumpVelocity) * Time.deltaTime) &
                 CollisionFlags.Below) != 0;

            // External pushes fade exponentially; at a 0.02 s step, 4 percent is removed per step.
            _extraVelocity = Vector3.Lerp(_extraVelocity, Vector3.zero, Time.deltaTime * 2f);

            // Parent Player to Moving Platform when grounded
            CheckMovingPlatform();

            if (!IsBusy)
            {
                transform.rotation = _controllerRotation;
            }
            
            // send state to animator
            _player.Character.Moving(_inputX, _inputY);
        }

        #endregion

        /// <summary>
        /// Ground movement: handles a landing, then either slides down steep ground or walks from
        /// input, then updates crouch, sprint and jump.
        /// </summary>
        void DoMove()
        {
            _inAirTime = 0f;

            // Check Landing
            if (falling)
            {
                falling = false;
                DoLand();
            }

            // Check Slopes
            CheckSliding();

            if (sliding)
            {
                // OrthoNormalize normalises the normal and bends temp perpendicular to it. The
                // result points along the slope downhill, and sliding follows it at slideSpeed.
                Vector3 temp = new Vector3(groundNormal.x, -groundNormal.y, groundNormal.z);
                Vector3.OrthoNormalize(ref groundNormal, ref temp);
                _targetVelocity = temp;
                _targetVelocity *= slideSpeed;
            }
            else
            {
                // CheckSpeed adjusts the speed left by the previous step's DoCrouch and DoSprint,
                // because those run after the velocity below is built.
                CheckSpeed();

                // Local input vector with a constant downward part, turned into world space and
                // scaled by the speed. Walking forward at 3 gives a local (0, -2.25, 3).
                _targetVelocity = new Vector3(_inputX * _inputModifyFactor, -_antiBumpFactor,
                    _inputY * _inputModifyFactor);
                _targetVelocity = transform.TransformDirection(_targetVelocity);
                _targetVelocity *= _playerSpeed;

                // Slows walking on slopes by the normal's y; 0.87 on a 30 degree slope gives 87
                // percent speed.
                if (groundNormal.y != 0)
                {
                    _targetVelocity *= Mathf.Clamp01(groundNormal.y);
                }
            }

            if (!IsBusy)
            {
                DoCrouch();
                DoSprint();
                CheckJump();
            }
        }

        /// <summary>
        /// Swimming: picks a speed from sprint, direction and floating state, then either holds the
        /// player at the surface or steers along the camera while diving.
        /// </summary>
        void DoSwim()
        {
            if (!inWater)
            {
                return;
            }

            // Crouch ends in water once there is headroom.
            if (crouched && !CheckCollisionUp())
            {
                crouched = false;
            }

            if (_sprintButtonDown && CanSprint && !Mathf.Approximately(_inputY, 0) && !_player.Statistics.OutOfBreath &&
                !CheckBrokenBones())
            {
                sprinting = true;
                // Backward input always uses the backward swim speed. Otherwise floating and
                // diving each use their own fast speed, here both 4.
                _playerSpeed = _inputY < 0 ? swimBackwardSpeed : isFloating ? swimFastSpeed : diveFastSpeed;
            }
            else
            {
                _sprintButtonDown = sprinting = false;
                _playerSpeed = _inputY < 0 ? swimBackwardSpeed : isFloating ? swimSpeed : diveSpeed;
            }

            // Broken bones halve the chosen speed, so normal swimming at 2.5 becomes 1.25.
            if (CheckBrokenBones())
            {
                float futureSpeed = _playerSpeed * 0.5f;
                _playerSpeed = futureSpeed;
            }

            if (isFloating)
            {
                Vector3 targetVelocity = new Vector3(_inputX * _inputModifyFactor, 0,
                    _inputY * _inputModifyFactor);
                targetVelocity = transform.TransformDirection(targetVelocity);
                targetVelocity *= _playerSpeed;

                // Steers along the camera instead of pulling toward the surface while looking down
                // with forward input, shortly after a jump, or after more than a second airborne.
                if ((_player.PlayerCamera.MouseLook.RotationY > 25f && _inputY > 0f) ||
                    (_inAirTime > 1.0f || _jumpCooldownTimer < _jumpInterval))
                {
                    targetVelocity = new Vector3(_inputX * _inputModifyFactor, 0,
                        _inputY * _inputModifyFactor);
                    targetVelocity = _player.PlayerCamera.Camera.transform.TransformDirection(targetVelocity);
                    targetVelocity *= _playerSpeed;
                }
                // Pull towards the water surface
                else
                {
                    _inAirTime = 0;
                    int swimStiffnessFactor = 20;
                    // Vertical speed is proportional to the gap to the surface: 0.1 below gives 2
                    // upward, and 0.1 above gives 2 downward. Writing _targetVelocity.y as well
                    // makes the pull act this step instead of waiting for the blend.
                    float dampFactor = _oceanHeight - transform.position.y;
                    targetVelocity.y = dampFactor * swimStiffnessFactor;
                    _targetVelocity.y = dampFactor * swimStiffnessFactor;
                }

                // Blends only part of the way each step (1.2 × deltaTime), which smooths the
                // strokes and the surface bob.
                _targetVelocity = Vector3.Lerp(_targetVelocity, targetVelocity, Time.deltaTime * 1.2f);

                CheckAndIncreasePhysicalSkills(targetVelocity);
            }

            // Swimming with mouse look
            if (!isFloating)
            {
                _inAirTime = 0;
                Vector3 targetVelocity = new Vector3(_inputX * _inputModifyFactor, 0, _inputY * _inputModifyFactor);
                targetVelocity = _player.PlayerCamera.Camera.transform.TransformDirection(targetVelocity);

                // Holding Jump rises and holding Crouch sinks, by half a unit before the speed
                // scaling.
                if (_inputClimb)
                {
                    targetVelocity.y += 0.5f;
                }
                else if (_inputCrouch)
                {
                    targetVelocity.y -= 0.5f;
                }

                targetVelocity *= _playerSpeed;

                // The blend rate grows with the current speed, clamped to 1–20; moving at 2 gives
                // 3 × deltaTime.
                float step = Mathf.Clamp(Mathf.Abs(_characterController.velocity.magnitude) * 1.5f, 1f, 20f);
                _targetVelocity = Vector3.Lerp(_targetVelocity, targetVelocity, Time.deltaTime * step);

                CheckAndIncreasePhysicalSkills(targetVelocity);
            }

            if (!IsBusy)
            {
                CheckJump();
            }

            // Entering water from a fall counts as a landing.
            if (falling)
            {
                falling = false;
                DoLand();
            }
        }

        /// <summary>
        /// Airborne control at 65 percent of the current speed, so walking at 3 gives 1.95. The
        /// vertical part is left to gravity.
        /// </summary>
        void DoFall()
        {
            _inAirTime += Time.deltaTime;

            // Short drops under 0.3 s, such as stepping down, never set falling.
            if (!falling && _inAirTime > 0.3f)
            {
                falling = true;
            }

            if (!sliding && !IsBusy)
            {
                float inAirSpeed = _playerSpeed * 0.65F;
                _targetVelocity.x = _inputX * inAirSpeed * _inputModifyFactor;
                _targetVelocity.z = _inputY * inAirSpeed * _inputModifyFactor;
                _targetVelocity = transform.TransformDirection(_targetVelocity);
            }

            // If we hit our head, stop jumping
            if (CheckCollisionUp() && _targetVelocity.y > 0)
            {
                // Hitting the ceiling while rising replaces the upward speed with the gravity
                // value, so the player starts down at once.
                _targetVelocity.y = _gravity;
            }
        }

        /// <summary>
        /// Plays the jump animation, charges broken-bone damage, inherits a platform's velocity and
        /// sets the upward speed that fits the situation.
        /// </summary>
        private void DoJump()
        {
            _player.Character.Jump();
            crouched = false;

            if (CheckBrokenBones())
            {
                _player.Statistics.ApplyDamage(10, transform.position + Vector3.down, "Fracture");
            }

            _extraJumpVelocity = Vector3.zero;
            // The inherited velocity is added to every move until DoLand clears it, so the player
            // keeps pace with a moving raft in mid-air.
            if (activePlatform != null && activePlatform.GetComponent<Rigidbody>() != null)
            {
                _extraJumpVelocity = activePlatform.GetComponent<Rigidbody>().velocity;
            }

            // On a ladder, the jump only lifts when there is headroom above.
            if (_climbingLadder) // Inside ladder jump
            {
                if (!CheckCollisionUp())
                {
                    _targetVelocity.y = _jumpHeight;
                }
            }
            else if (inWater)
            {
                _targetVelocity.y = _jumpHeight * 0.75f;
            }
            else
            {
                _targetVelocity.y = _jumpHeight;
            }

            OnJumped();
        }

        /// <summary>
        /// Rumbles, drops the inherited velocity, then applies damage only if the landing is below
        /// the fall start and the player is neither in water nor climbing.
        /// </summary>
        private void DoLand()
        {
            _player.Input.SetVibration(0, 0.08f, 0.1f);

            _extraJumpVelocity = Vector3.zero;

            // Landing higher than the start, such as jumping onto a ledge, ends here.
            if (_fallStartLevel < transform.position.y)
            {
                return;
            }

            _player.Character.Fall_Land();

            if (inWater)
            {
                OnLanded(LandType.Water);
                return;
            }

            // Don't apply damage/effects when using ladders and climbing ledges
            if (_climbingLedge || _climbingLadder)
            {
                return;
            }

            // Damage uses the whole height, not the excess over 4. A 5 unit fall costs 125, a 3
            // unit fall costs nothing, and a fall over 6 also breaks bones.
            float terminalVelocity = 4f;
            float fallHeight = _fallStartLevel - transform.position.y;
            float damage = fallHeight * 25.0f;

            if (fallHeight > terminalVelocity)
            {
                _player.Statistics.ApplyDamage(damage, "Falling");

                if (fallHeight > 6.0f)
                {
                    _player.Statistics.ApplyStatusEffect(StatusEffect.BROKEN_BONES);
                }
            }

            OnLanded(LandType.Ground);
        }

        /// <summary>
        /// Clears sprinting, then sets running speed only while moving forward with sprint held,
        /// allowed and breath left. With broken bones, it keeps the speed CheckSpeed set.
        /// </summary>
        void DoSprint()
        {
            sprinting = false;

            if (CheckBrokenBones())
            {
                return;
            }

            if (_sprintButtonDown && CanSprint && _inputY > 0 && !_player.Statistics.OutOfBreath)
            {
                _playerSpeed = runSpeed;
                sprinting = true;

                // Sprinting cancels crouch only when there is headroom.
                if (crouched && !CheckCollisionUp())
                {
                    crouched = false;
                }
            }
            else if (!crouched)
            {
                // Without sprint and not crouched, speed falls back to walking, slower when
                // backing up.
                _playerSpeed = _inputY < 0 ? walkBackwardSpeed : walkSpeed;
            }
        }

        /// <summary>
        /// Runs before DoSprint, so sprint can still override the crouch speed on the same step.
        /// </summary>
        void DoCrouch()
        {
            crouched = false;

            if (_crouchButtonDown)
            {
                _playerSpeed = crouchSpeed;
                crouched = true;
            }
        }

        /// <summary>
        /// Ladder climbing: may dismount, aligns the player to the ladder on entry, then moves
        /// along the ladder's up axis and handles the top, a tree top and jumping off.
        /// </summary>
        private void DoClimbLadder()
        {
            if (_climbingLadder)
            {
                // Pressing back while touching ground or water steps off the ladder.
                if ((grounded || inWater) && _inputY < 0)
                {
                    activeLadder = null;
                    _climbingLadder = false;
                }

                grounded = true;
            }

            if (activeLadder == null)
            {
                _climbingLadder = false;
                return;
            }

            _climbingLadder = true;
            crouched = false;
            _inAirTime = 0;
            sprinting = false;

            BoxCollider boxCollider = activeLadder.LadderCollider;

            // Transition mouselook clamping to ladder clamping
            if (!_player.PlayerCamera.MouseLook.ClampLadder)
            {
                // The ClampLadder flag doubles as an "already aligned" marker, so this block runs
                // once per mount until CheckLadder releases the clamping.
                if (activeLadder.LandPos != null)
                {
                    // Starting above the landing point drops the player to 0.5 below it.
                    if (transform.position.y > activeLadder.LandPos.position.y && !_climbingLedge)
                    {
                        transform.position = new Vector3(transform.position.x, activeLadder.LandPos.position.y - 0.5f,
                            transform.position.z);
                    }
                }

                // Instead of measuring the distance to forward of ladder, we calculate the required distance to 
                // keep the player aligned with ladders
                float distanceLadderToPlayer = Vector3.Distance(transform.position, activeLadder.transform.position);

                // Point on the ladder's up axis at the player's distance from its pivot. It is the
                // axis point to face and to keep a distance from.
                Vector3 fromTreeCenterOffset =
                    activeLadder.transform.position + activeLadder.transform.up * distanceLadderToPlayer;

                Vector3 ladderCenter = fromTreeCenterOffset + new Vector3(boxCollider.center.x, 0f, boxCollider.center.z);

                // Player faces towards center of trees
                Vector3 towardsAxis = new Vector3(ladderCenter.x, transform.position.y, ladderCenter.z) -
                                      transform.position;
                towardsAxis.Normalize();

                // Ordinary ladders face along their own forward instead of toward the axis.
                if (!activeLadder.isTree)
                {
                    towardsAxis = activeLadder.transform.forward;
                }

                _ladderRot = Quaternion.FromToRotation(transform.forward, towardsAxis) * transform.rotation;

                _controllerRotation = _ladderRot;
                transform.rotation = _controllerRotation;

                if (activeLadder.isTree)
                {
                    // Move towards tree back or forward depending on our current position
                    float currentDistance = Vector3.Distance(
                        new Vector3(fromTreeCenterOffset.x, transform.position.y, fromTreeCenterOffset.z),
                        transform.position);
                    // Tree ladders step forward or back until the distance to the axis equals the
                    // snap offset: 0.7 moves 0.25 forward, and 0.3 moves 0.15 back.
                    if (currentDistance > _treeSnapOffset)
                    {
                        transform.position += transform.forward * (currentDistance - _treeSnapOffset);
                    }
                    else
                    {
                        transform.position += (-transform.forward) * (_treeSnapOffset - currentDistance);
                    }
                }
                else
                {
                    // Ordinary ladders place the player 0.3 from the pivot, opposite the facing
                    // direction, at the current height.
                    transform.position = new Vector3(activeLadder.transform.position.x,
                                             transform.position.y,
                                             activeLadder.transform.position.z) +
                                         -towardsAxis * _ladderSnapOffset;
                }

                // The character model switches to the ladder helper and turns to match the ladder.
                _player.Character.CurrentCharacterPosition = _player.Character.LadderHelperPosition;
                _player.Character.CurrentCharacterPosition.up = activeLadder.transform.up;
                _player.Character.CurrentCharacterPosition.rotation =
                    _player.Character.CurrentCharacterPosition.rotation * _ladderRot;

                // Setting ClampLadder here also stops this alignment block from running again on
                // later steps.
                _player.PlayerCamera.MouseLook.ClampLadder = true;
                _player.PlayerCamera.MouseLook.ClampViewToPos(towardsAxis);
            }

            // Later climbing steps reuse the rotation stored on entry.
            _controllerRotation = _ladderRot;
            _playerSpeed = ladderClimbSpeed;

            // Velocity runs along the model's up, which was set to the ladder's up; full forward
            // input gives 0.8 up the ladder.
            _targetVelocity = _player.Character.CurrentCharacterPosition.up * (_inputY * _inputModifyFactor * _playerSpeed);

            if (activeLadder.isTree)
            {
                // Stop at top of ladder if user keeps trying to go up
                Vector3 treeTopPos = activeLadder.transform.position + (activeLadder.transform.up * boxCollider.size.y);
                // Stops upward motion once the player is above the collider's height along the
                // ladder's up axis.
                if (transform.position.y > treeTopPos.y && _inputY > 0f)
                {
                    _targetVelocity = Vector3.zero;
                }
            }
            // Climb to the top of ladder and lip movement
            else if (activeLadder.LandPos != null && _inputY > 0f)
            {
                // Within 0.8 of the landing point while pushing up, the top is climbed as a ledge,
                // aiming 0.9 above the landing and 0.45 behind the ladder's forward.
                if (Mathf.Abs(transform.position.y - activeLadder.LandPos.position.y) < 0.8f && !_climbingLedge)
                {
                    ClimbLedge(activeLadder.LandPos.position + new Vector3(0, 0.9f, 0) +
                               -activeLadder.transform.forward * 0.45f);
                    return;
                }
            }

            // A jump from the ladder also moves the player 0.9 back from it and drops the ladder.
            if (!inWater && !IsBusy && CheckJump()) // Jump off ladder
            {
                transform.position += -_player.Character.CurrentCharacterPosition.forward * (_treeSnapOffset * 2f);
                _playerSpeed = 4f;

                activeLadder = null;
                _climbingLadder = false;
            }

            if (falling)
            {
                falling = false;
                DoLand();
            }
        }

        /// <summary>
        /// Holds the player still during a climb. Otherwise it starts one once Jump is held for
        /// more than 0.3 s at a climbable ledge, aiming 0.9 above the landing and 0.45 along the
        /// ledge's forward.
        /// </summary>
        void DoClimbLedge()
        {
            // Ledge animation
            if (_climbingLedge)
            {
                _inAirTime = 0;
                _targetVelocity = Vector3.zero;
            }
            else if (_canClimbLedge && _inputClimbDownTime > 0.3f)
            {
                ClimbLedge(activeLedge.LandPos.position + new Vector3(0, 0.9f, 0) +
                           activeLedge.transform.forward * 0.45f, activeLedge);
            }
        }

        /// <summary>
        /// Starts one climb: turns and clamps the camera, disables the controller, raises IsBusy,
        /// teleports to climbPosition and starts the climb animation. Calls during a climb do
        /// nothing, so IsBusy is raised once per climb.
        /// </summary>
        private void ClimbLedge(Vector3 climbPosition, Player_Ledge ledge = null)
        {
            if (!_climbingLedge)
            {
                _ledgeClimbed = ledge;

                sprinting = false;

                Vector3 towardsAxis = Vector3.zero;

                // Raft ledges recompute the target: 0.45 toward the raft's centre, raised to its
                // top (half the box height plus 0.1), then 0.7 up and 0.45 along the raft's
                // forward.
                if (_ledgeClimbed != null && _ledgeClimbed.IsRaft)
                {
                    _player.PlayerCamera.transform.LookAt(_ledgeClimbed.transform.position);
                    _player.PlayerCamera.MouseLook.transform.LookAt(_ledgeClimbed.transform.position);

                    Vector3 playerHorz = new Vector3(transform.position.x, _ledgeClimbed.transform.position.y, transform.position.z);
                    towardsAxis = _ledgeClimbed.transform.position - playerHorz; // Where to clamp camera
                    
                    float targetHeight = 0.1f + (_ledgeClimbed.GetComponent<BoxCollider>().size.y / 2f);
                    Vector3 target = Vector3.MoveTowards(playerHorz, _ledgeClimbed.transform.position, 0.45f) +
                                     Vector3.up * targetHeight;
                    Vector3 ledgeOffset = new Vector3(0, 0.7f, 0) + _ledgeClimbed.transform.forward * 0.45f;
                    climbPosition = target + ledgeOffset;
                }
                else if (_ledgeClimbed != null)
                {
                    // Ordinary ledges turn the camera into the ledge, opposite its forward; ladder
                    // tops face along the ladder's forward.
                    _player.PlayerCamera.transform.forward = -_ledgeClimbed.transform.forward;
                    _player.PlayerCamera.MouseLook.transform.forward = -_ledgeClimbed.transform.forward;

                    towardsAxis = -_ledgeClimbed.transform.forward; // Where to clamp camera
                }
                else if (activeLadder != null)
                {
                    _player.PlayerCamera.transform.forward = activeLadder.transform.forward;
                    _player.PlayerCamera.MouseLook.transform.forward = activeLadder.transform.forward;

                    towardsAxis = activeLadder.transform.forward; // Where to clamp camera
                }

                towardsAxis.Normalize();
                _player.PlayerCamera.MouseLook.ClampLedge = true;
                _player.PlayerCamera.MouseLook.ClampViewToPos(towardsAxis);

                // The controller stays disabled and IsBusy stays raised until FinishLedgeClimb,
                // which must be called once for each started climb.
                _characterController.enabled = false;
                _targetVelocity = Vector3.zero;
                ++IsBusy;

                _climbingLedge = true;
                crouched = false;

                // Water flags are cleared so the swim height and swim logic don't act during the
                // climb.
                inWater = false;
                isFloating = false;

                _player.Character.StartCoroutine(_player.Character.ClimbAnimation());

                // The player is moved to the climb position immediately, and the animation runs
                // from there.
                transform.position = climbPosition;

                OnClimbedLedge();
            }
        }

        /// <summary>
        /// Ends a climb by putting the player on the ladder's or ledge's landing point, lifted by
        /// half the controller height, and restoring control. Without a landing position, it logs
        /// an error and leaves the player where the climb left them.
        /// </summary>
        public void FinishLedgeClimb()
        {
            // get back control
            Vector3 towardsAxis = Vector3.zero;
            Vector3 boxHalf = Vector3.up * (_characterController.height / 2f);

            // A ladder-top climb takes priority over a remembered ledge.
            if (activeLadder != null && _climbingLadder)
            {
                if (activeLadder.LandPos != null)
                {
                    transform.position = activeLadder.LandPos.position + boxHalf;
                }
                else
                {
                    Debug.LogError("Movement :: Unassigned Ladder Ledge 'Landing Position'.");
                }

                _climbingLadder = false;
                activeLadder = null;
            }
            else if (_ledgeClimbed != null)
            {
                if (_ledgeClimbed.LandPos != null)
                {
                    transform.position = _ledgeClimbed.LandPos.position + boxHalf;
                }
                else
                {
                    Debug.LogError("Movement :: Unassigned Ledge 'Landing Position'.");
                }

                _ledgeClimbed = null;
            }

            _player.PlayerCamera.MouseLook.ClampLedge = false;
            _characterController.enabled = true;
            _targetVelocity = Vector3.zero;
            // Balances the increment made in ClimbLedge.
            --IsBusy;
            _climbingLedge = false;
            activeLedge = null;
        }

        /// <summary>
        /// In shallow water while standing, speed is divided by 1.3, so walking at 3 becomes about
        /// 2.31. Broken bones then set it to half the walk speed, 1.5, whatever came before.
        /// </summary>
        void CheckSpeed()
        {
            if (touchingWater && !crouched)
            {
                // Applies when the transform is less than 0.8 above the surface.
                if (transform.position.y - 0.8f < _oceanHeight)
                {
                    _playerSpeed = _playerSpeed / 1.3f;
                }
            }

            if (CheckBrokenBones())
            {
                float futureSpeed = walkSpeed * 0.5f;
                _playerSpeed = futureSpeed;
            }
        }

        /// <summary>
        /// Toggle mode latches sprint on a press and drops it on the next press or once speed falls
        /// below 0.2 (squared, 0.04). Hold mode follows the button.
        /// </summary>
        void CheckInputSprint()
        {
            if (_sprintToggle)
            {
                if (!_sprintButtonDown && _inputSprintPress)
                {
                    _sprintButtonDown = true;
                }
                else if (_sprintButtonDown)
                {
                    if (_inputSprintPress || CharacterController.velocity.sqrMagnitude < PrinelixMath.Sqr(0.2f))
                    {
                        _sprintButtonDown = false;
                    }
                }
            }
            else
            {
                _sprintButtonDown = _inputSprint;
            }
        }

        /// <summary>
        /// Toggle mode flips crouch on each press. Hold mode follows the button.
        /// </summary>
        void CheckInputCrouch()
        {
            if (_crouchToggle)
            {
                if (!_crouchButtonDown && _inputCrouchPress)
                {
                    _crouchButtonDown = true;
                }
                else if (_crouchButtonDown && _inputCrouchPress)
                {
                    _crouchButtonDown = false;
                }
            }
            else
            {
                _crouchButtonDown = _inputCrouch;
            }
        }

        void CheckInputClimb()
        {
            if (_inputClimb)
            {
                _inputClimbDownTime += Time.deltaTime;
            }
            else
            {
                _inputClimbDownTime = 0;
            }
        }

        /// <summary>
        /// Chooses the capsule height by priority: a ledge climb stands, crouch or a vehicle is
        /// short, water uses the swim height, a ladder keeps its current height, otherwise
        /// standing. The height changes only when it differs, so the small lift in
        /// SetControllerHeight happens once per change.
        /// </summary>
        void CheckControllerHeight()
        {
            if (_climbingLedge)
            {
                if (_characterController.height != _playerControllerHeight)
                {
                    SetControllerHeight(_playerControllerHeight);
                }

                return;
            }

            if (crouched || Vehicle != null)
            {
                if (_characterController.height != _crouchControllerHeight)
                {
                    SetControllerHeight(_crouchControllerHeight);
                }

                return;
            }

            if (inWater)
            {
                if (_characterController.height != _swimHeight)
                {
                    SetControllerHeight(_swimHeight);
                }

                return;
            }

            if (_climbingLadder)
            {
                return;
            }

            if (_characterController.height != _playerControllerHeight)
            {
                SetControllerHeight(_playerControllerHeight);
            }
        }

        /// <summary>
        /// Returns true if a jump was started. The cooldown advances only on calls that find it
        /// unexpired, so 25 such steps of 0.02 s reach the 0.5 s interval.
        /// </summary>
        bool CheckJump()
        {
            if (!canJump)
            {
                return false;
            }

            if (_climbingLedge)
            {
                return false;
            }

            if (_jumpCooldownTimer >= _jumpInterval)
            {
                bool jumpInput = _inputJumpPress;

                // Near something climbable, the jump fires on release, so holding Jump to climb
                // doesn't jump first.
                if (_canClimbLedge || (_canClimbLadder && !_climbingLadder))
                {
                    jumpInput = _inputJumpPressUp;
                }

                if (jumpInput)
                {
                    bool hittingHead = CheckCollisionUp();
                    // On a ladder the head check is skipped here; DoJump itself only lifts when
                    // there is headroom.
                    if (!hittingHead || _climbingLadder)
                    {
                        if (inWater && isFloating)
                        {
                            // While floating, a jump needs geometry found by a wide cast from 1.5
                            // above the camera down about 3.3 units, so open water gives no jump.
                            if (Physics.SphereCast(
                                new Ray(_player.PlayerCamera.transform.position + Vector3.up * 1.5f, Vector3.down),
                                _characterController.radius * 2f, _playerControllerHeight + 1.5f, clipMask.value,
                                QueryTriggerInteraction.Ignore))
                            {
                                _jumpCooldownTimer = 0f;
                                DoJump();
                                return true;
                            }
                        }
                        else
                        {
                            _jumpCooldownTimer = 0f;
                            DoJump();
                            return true;
                        }
                    }
                }
            }
            else
            {
                _jumpCooldownTimer += Time.deltaTime; // Handle jump axis cooldown
            }

            return false;
        }

        /// <summary>
        /// Slides only when the ground is too steep, the player is moving faster than 0.2, and
        /// nothing lies within half a height in the downhill direction.
        /// </summary>
        void CheckSliding()
        {
            // Create a vector perpendicular to slope.
            Vector3 temp = new Vector3(groundNormal.x, -groundNormal.y, groundNormal.z);
            Vector3.OrthoNormalize(ref groundNormal, ref temp);

            if (TooSteep() && groundNormal.y != 0 && calculatedVelocity.magnitude > 0.2f && !Physics.Raycast(
                transform.position, temp, _characterController.height * 0.5f, clipMask.value,
                QueryTriggerInteraction.Ignore))
            {
                sliding = true;
            }

            if (_debug && groundNormal.y != 0)
            {
                Debug.DrawRay(transform.position, _targetVelocity, Color.red);
            }
        }

        /// <summary>
        /// While supported and not yet falling, the start level follows the player, so a fall is
        /// measured from the last supported height.
        /// </summary>
        void CheckFalling()
        {
            if (!falling)
            {
                if (grounded || _climbingLadder || _climbingLedge)
                {
                    _fallStartLevel = transform.position.y; // Store to detect landing
                }
            }
        }

        /// <summary>
        /// A ledge is climbable when the player is below its landing point plus one unit up, faces
        /// it, and the ledge is nearly level.
        /// </summary>
        void CheckLedge()
        {
            _canClimbLedge = false;

            if (activeLedge == null)
            {
                return;
            }

            if (_climbingLedge)
            {
                return;
            }

            if (IsUnderwater)
            {
                return;
            }

            bool higherThanLedge = (activeLedge.LandPos.position + activeLedge.LandPos.up).y > transform.position.y;
            if (higherThanLedge)
            {
                // Check player's direction
                Vector3 forward = transform.forward;
                forward.y = 0;
                forward.Normalize();

                Vector3 ledgeDirection = (transform.position - activeLedge.LandPos.position);
                ledgeDirection.y = 0;
                ledgeDirection.Normalize();

                float directionCheck = Vector3.Dot(forward, ledgeDirection);
                // ledgeDirection points from the ledge to the player, so a dot below -0.2 means
                // facing toward the ledge.
                if (directionCheck < -0.2f)
                {
                    // Check ledge rotation
                    float ledgeRot = Vector3.Dot(activeLedge.transform.up, Vector3.up);
                    // The ledge's up must be within about 26 degrees of vertical (cos 0.9).
                    if (ledgeRot > 0.9f)
                    {
                        _canClimbLedge = true;
                    }
                }
            }
        }

        /// <summary>
        /// Mounting needs a ladder within about 46 degrees of vertical (up.y &gt; 0.7) and the
        /// player facing its axis within about 41 degrees (dot &lt; -0.75). Crouching prevents it,
        /// and when the ladder is not climbable an ongoing climb stops.
        /// </summary>
        void CheckLadder()
        {
            // Reset clamping
            if (activeLadder == null && !_climbingLadder && canJump)
            {
                // Ladder view clamping is released once no ladder is involved.
                _player.PlayerCamera.MouseLook.ClampLadder = false;
            }

            _canClimbLadder = false;
            if (activeLadder && !crouched)
            {
                if (_climbingLadder)
                {
                    _canClimbLadder = true;
                }
                else
                {
                    float distanceLadderToPlayer = Vector3.Distance(transform.position, activeLadder.transform.position);

                    // instead of measuring the distance to forward of ladder, we calculate the required distance to
                    // keep the player aligned to the tree (axis)
                    Vector3 fromTreeCenterOffset =
                        activeLadder.transform.position + activeLadder.transform.up * distanceLadderToPlayer;

                    Vector3 playerForwardNoY = transform.forward;
                    playerForwardNoY.y = 0;
                    playerForwardNoY.Normalize();

                    // Player faces towards center of tree when using ladders
                    Vector3 towardsTreeCenter = transform.position - fromTreeCenterOffset;
                    towardsTreeCenter.y = 0; // align to surface
                    towardsTreeCenter.Normalize();

                    if (activeLadder.transform.up.y > 0.7f && Vector3.Dot(playerForwardNoY, towardsTreeCenter) < -0.75f)
                    {
                        _canClimbLadder = true;
                    }
                }
            }

            if (!_canClimbLadder)
            {
                _climbingLadder = false;
            }
        }

        #region Actions

        /// <summary>
        /// Drops all climbing and platform references and re-enables the controller. IsBusy is
        /// reset to its default rather than decremented, which also clears a ledge climb's busy
        /// state.
        /// </summary>
        public void ResetChecks()
        {
            activePlatform = null;
            activeLedge = null;
            activeLadder = null;

            _climbingLadder = false;
            _climbingLedge = false;

            _characterController.enabled = true;

            IsBusy = default;
        }

        /// <summary>
        /// Slows the player and disables jumping; nothing in this class undoes it.
        /// </summary>
        public void IntroSceneSetup()
        {
            walkSpeed = 1f;
            walkBackwardSpeed = 0.5f;
            runSpeed = 1;
            swimSpeed = 1;
            diveSpeed = 1;
            canJump = false;
        }

        #endregion Actions
        
        #region Debug_DevMode

        /// <summary>
        /// Only turns the body with the camera. With the fall start at 0, a later landing above
        /// height 0 returns early in DoLand without damage.
        /// </summary>
        private void DoDevMode()
        {
            transform.rotation = GetRotation();
            _fallStartLevel = 0.0f;
            return;
        }

        /// <summary>
        /// Pins the player to the seat on each physics step and clears the fall, water, platform
        /// and climbing state. Keeping the fall start at the seat means leaving the vehicle starts
        /// a fresh fall measurement, and an overturned vehicle ejects the player.
        /// </summary>
        private void DoVehicle()
        {
            falling = false;
            grounded = true;
            inWater = false;
            _activePlatformSucess = false;
            activeLadder = null;
            _climbingLadder = false;
            _climbingLedge = false;

            VehicleSeatOrientation seatOrientation = Vehicle.VehicleMovement.GetSeatOrientation(_player);
            transform.position = seatOrientation.Position;
            transform.rotation = GetRotation();

            _fallStartLevel = transform.position.y;

            if (Vehicle.VehicleMovement.IsOverturned())
            {
                Vehicle.VehicleMovement.Eject(_player);
            }
        }

        /// <summary>
        /// The back key cancels the forward lock. A forward press within 0.2 s of the previous one
        /// turns it on, and a slower press turns it off.
        /// </summary>
        private void DoAutoMove()
        {
            if (!_autoWalk)
            {
                return;
            }

            // Reset back to normal when neg key is pressed
            if (_player.Input.GetNegativeButtonDown(RewiredAction.Move_Vertical))
            {
                _doubleTap = false;
            }
            else if (_player.Input.GetButtonDown(RewiredAction.Move_Vertical))
            {
                _doubleTap = (Time.time < _lastTapTime + DOUBLE_TAP_TIME);
                _lastTapTime = Time.time;
            }
        }

        /// <summary>
        /// While busy, all inputs are zeroed, including the diagonal factor, so any movement built
        /// from them is zero.
        /// </summary>
        private void DoInput()
        {
            if (IsBusy)
            {
                ClearInput();
                return;
            }

            _inputX = GetHorizontalInput();
            _inputY = GetVerticalInput();

            _inputJumpPress = _player.Input.GetButtonDown(RewiredAction.Jump);
            _inputJumpPressUp = _player.Input.GetButtonUp(RewiredAction.Jump);
            _inputClimb = _player.Input.GetButton(RewiredAction.Jump);

            _inputCrouchPress = _player.Input.GetButtonDown(RewiredAction.Crouch);
            _inputCrouch = _player.Input.GetButton(RewiredAction.Crouch);

            _inputSprintPress = _player.Input.GetButtonDown(RewiredAction.Sprint);
            _inputSprint = _player.Input.GetButton(RewiredAction.Sprint);

            _inputModifyFactor = 1f;
            // Full diagonals are scaled by 0.7071, so (1, 1) has a length of about 1; partial
            // analogue input keeps the factor at 1.
            if (Mathf.Abs(_inputX) == 1.0f && Mathf.Abs(_inputY) == 1.0f)
            {
                _inputModifyFactor = (!Mathf.Approximately(_inputX, 0.0f) && !Mathf.Approximately(_inputY, 0.0f)) ? 0.7071f : 1f;
            }
        }

        private void ClearInput()
        {
            _inputX = 0;
            _inputY = 0;

            _inputJumpPress = false;
            _inputJumpPressUp = false;
            _inputClimb = false;

            _inputCrouch = false;
            _inputCrouchPress = false;

            _inputSprint = false;
            _inputSprintPress = false;

            _inputModifyFactor = 0;
        }

        #endregion
        
        #region Saving_Loading

        /// <summary>
        /// Stores only the transform and the crouch flag; the checks rebuild everything else.
        /// </summary>
        public JObject Save()
        {
            JObject data = new JObject();
            data.AddField("Transform", JSerializer.Serialize(transform));
            data.AddField("crouched", JSerializer.Serialize(crouched));

            return data;
        }

        /// <summary>
        /// Restores the transform and crouch flag written by Save. Resetting the fall start to 0
        /// keeps the teleport from counting as a fall when the player loads above height 0.
        /// </summary>
        public void Load(JObject data)
        {
            JObject transformData = data.GetField("Transform");
            JSerializer.DeserializeInto(transformData, transform);

            bool crouchedState = data.GetField("crouched").GetValue<bool>();
            crouched = crouchedState;

            // reset stored player position
            _fallStartLevel = 0.0f;

            Debug.Log("PlayerMovement:: Loaded.");
        }
        #endregion
    }
}
