/*
 * Drives a player's view camera. It picks first- or third-person mode from options and game state,
 * moves the camera toward a target position in each LateUpdate, and raises events for underwater,
 * running, breath and which camera is rendering. Instances come from a Resources prefab via
 * Create, and SetPlayer must be called before Update runs, because the mode, height and running
 * checks read the player. Awake registers with Cameras and OnDestroy unregisters, while Start
 * subscribes to the pre-cull and options events.
 */
using System;
using Prinelix.Events;
using Prinelix.PostEffects;
using UnityEngine;

namespace Prinelix {
	public class PlayerCamera : MonoBehaviour, INeedPlayerComponent {
		public Camera Camera { get { return _camera; } }
		public CameraMovement CameraMovement { get{ return _cameraMovement; } }
		public MouseLook MouseLook { get{ return _mouseLook; } }
		public Crafting.DraggingJoint DraggingJoint { get{ return _draggingJoint; } }

		public event Action<bool> ToggleUnderwater;
		protected virtual void OnToggleUnderwater(bool underwater) { if(ToggleUnderwater == null) return;
			ToggleUnderwater(underwater);
		}

		public event Action<bool> RenderingCameraChanged;
		protected virtual void OnRenderingCameraChanged(bool mine) { if(RenderingCameraChanged == null) return;
			RenderingCameraChanged(mine);
		}
		public event Action<bool> ToggleRunning;
		protected virtual void OnToggleRunning(bool running) { if(ToggleRunning == null) return;
			ToggleRunning(running);
		}

		public event Action<bool> OutOfBreath;
		protected virtual void OnOutOfBreath(bool outOfBreath) { if(OutOfBreath == null) return;
			OutOfBreath(outOfBreath);
		}

		public float CurrentCameraDistance { get { return _currentCameraDistance; } }

		public PlayerCameraMode CameraMode {
			get { return _cameraMode; }
		}

		public IPlayer Player { get { return _player; } }

		/// <summary>
		/// Logs and returns null when the prefab is not found under Resources.
		/// </summary>
		public static PlayerCamera Create(IPlayer player) {
			PlayerCamera prefab = Resources.Load<PlayerCamera>("Prefabs/Player/PlayerCamera");
			if(prefab == null) {
				Debug.LogError("PlayerCamera::Create:: No PlayerCamera prefab found!");
				return null;
			}
			PlayerCamera instance = UnityEngine.Object.Instantiate(prefab);
			return instance;
		}

		void Awake() {
			Cameras.AddCamera(this);
		}

		void Start() {
			Cameras.OnPreCull += Cameras_OnPreCull;
			LoadOptions();
			EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
		}

		public void SetPlayer(IPlayer player) {
			_player = player;
			_cameraMovement.SetPlayer(_player);
			_mouseLook.SetPlayer(_player);
		}

		void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e) {
			LoadOptions();
		}

		void LoadOptions() {
			CameraViewMode cameraViewMode = Options.GeneralSettings.CameraViewMode;
			SetCameraMode(cameraViewMode);
		}

		void OnDestroy() {
			Cameras.OnPreCull -= Cameras_OnPreCull;
			EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
			Cameras.RemoveCamera(this);
		}

		public void Freeze(bool freeze) {
			_cameraMovement.Freeze(freeze);
			_mouseLook.Freeze(freeze);
		}

		void Cameras_OnPreCull(Camera camera) {
			// _lastCamera starts as null, so the first culled camera always raises the event.
			// After that it fires only when the rendering camera changes, passing true when that
			// camera is this one.
			if(camera != _lastCamera) {
				bool mine = (camera == _camera);
				OnRenderingCameraChanged( mine );
				_lastCamera = camera;
			}
		}

		//Used to set the CameraMode
		public void SetCameraMode(CameraViewMode mode) {
			// _optionsCameraView keeps the player's chosen view even when state None forces first
			// person, so CheckCameraMode can restore it later.
			_cameraMode = (mode == CameraViewMode.FIRST_PERSON) ? PlayerCameraMode.First : PlayerCameraMode.Third;
			_optionsCameraView = _cameraMode;
			if(Game.State == GameState.None)
				_cameraMode = PlayerCameraMode.First;
			ChangeCameraMode(_cameraMode);
		}

		void CheckCameraMode() {
			//Third-person mode when KO'ed
			if(_player.Statistics.KnockedOut) {
				LoadOptions();
				if( _cameraMode == PlayerCameraMode.First){
					ChangeCameraMode(PlayerCameraMode.Third);
				}
			}
			else {
				if(_forcingFirstPerson == false && _cameraMode != _optionsCameraView) {
					CameraViewMode mode = ((_optionsCameraView == PlayerCameraMode.First) ? CameraViewMode.FIRST_PERSON : CameraViewMode.THIRD_PERSON);
					SetCameraMode(mode);
				}
				if (_forcingFirstPerson) {
					if(_cameraMode != PlayerCameraMode.First)
						ChangeCameraMode(PlayerCameraMode.First);
					_forcingFirstPerson = false;
				}
			}
		}

		void ChangeCameraMode(PlayerCameraMode mode) {
			// Resetting the timer restarts the two-second blend in UpdateCameraPosition.
			_camSmoothTimer = 0;
			_cameraMode = mode;
			_player.Character.SetCameraMode(_cameraMode);
		}

		public void ForceFirstPersonView() {
			_forcingFirstPerson = true;
		}

		void Update () { if(LevelLoader.IsLoadingScene()) return;
			CheckCameraMode();
			CheckCameraHeight();
			CheckRunning();
		}
		void LateUpdate() { if(LevelLoader.IsLoadingScene()) return;
			UpdateCameraPosition();
		}

		public void UpdateCameraPosition(bool force = false) {
			Vector3 pos	   = GetCameraTargetPosition(_cameraMode);
			if(force == true) {
				_camera.transform.position = pos;
				return;
			}
			else {
				// For two seconds after a mode change the camera lerps toward the target. After
				// that, first person snaps to the pivot each frame while third person keeps
				// lerping.
				if(_camSmoothTimer < 2f) {
					_camSmoothTimer += Time.deltaTime;
				}
				else {
					if(_cameraMode == PlayerCameraMode.First) {
						_camera.transform.position = transform.position;
						return;
					}
				}
			}
			// The lerp factor is deltaTime times _camSmooth: at 60 fps, a smoothing of 4 closes
			// about 6.7% of the remaining gap per frame and a smoothing of 10 about 16.7%.
			_camera.transform.position = Vector3.Lerp(_camera.transform.position, pos, Time.deltaTime * _camSmooth);
		}

		const float CAMERA_DISTANCE_THIRD_PERSON = 2.23f;
		/// <summary>
		/// Also sets _camSmooth and _currentCameraDistance as side effects, which
		/// UpdateCameraPosition and CurrentCameraDistance then read. OnDrawGizmos calls this method
		/// too.
		/// </summary>
		public Vector3 GetCameraTargetPosition(PlayerCameraMode mode) {
			switch(mode) {
			case PlayerCameraMode.Third:
				return GetThirdPersonTargetPosition();
			}

			return GetFirstPersonTargetPosition();
		}

		Vector3 GetFirstPersonTargetPosition() {
			_camSmooth = 10.0f;

			_currentCameraDistance = 0;
			return transform.position;
		}

		const float CAMERA_OFFSET_THIRD_PERSON = 0.44f;
		Vector3 GetThirdPersonTargetPosition() {

			_camSmooth = 4.0f;

			_currentCameraDistance = CAMERA_DISTANCE_THIRD_PERSON;

			if(_player.Movement.Vehicle != null) {
				// In a vehicle the camera sits 3.345 units back instead of 2.23.
				_currentCameraDistance = 3.0f + 0.345f;
			}
			
			Vector3 calculatedCameraPosition = transform.position + GetThirdPersonCameraOffset() + (_camera.transform.forward * -_currentCameraDistance);
			RaycastHit hit;
			// The linecast runs from the pivot to the desired spot and ignores triggers. On a hit
			// the camera is pulled to 0.5 units short of it with faster smoothing; for example, a
			// hit 2.0 units away gives a distance of 1.5.
			if(Physics.Linecast (transform.position, calculatedCameraPosition,out hit, _occlusionMask.value, QueryTriggerInteraction.Ignore)) {
				_camSmooth = 10.0f;
				_currentCameraDistance = ( Vector3.Distance (transform.position, hit.point) - 0.5f );
			}
			return transform.position +  GetThirdPersonCameraOffset() + (_camera.transform.forward *- _currentCameraDistance);
		}

		Vector3 GetCameraOffset(PlayerCameraMode mode) {
			switch(mode) {
			case PlayerCameraMode.Third:
				return GetThirdPersonCameraOffset();
			}

			return Vector3.zero;
		}

		Vector3 GetThirdPersonCameraOffset() {
			float xOffset = CAMERA_OFFSET_THIRD_PERSON;
			// The camera is shifted right by 0.44, or by 0.22 in a vehicle, and centred when
			// knocked out; being knocked out takes precedence over the vehicle case.
			if(_player.Statistics.KnockedOut) {
				xOffset = 0f;
			}
			else if(_player.Movement.Vehicle != null) {
				xOffset = 0.22f;
			}
			return (_camera.transform.right * xOffset);
		}

		void CheckCameraHeight() {
			// The event fires only when the underwater state flips.
			if(Cameras.IsUnderwater(transform)) {
				if(_isUnderwater == false) {
					_isUnderwater = true;
					OnToggleUnderwater(_isUnderwater);
				}
			}
			else {
				if(_isUnderwater == true) {
					_isUnderwater = false;
					OnToggleUnderwater(_isUnderwater);
				}
			}
		}

		void CheckRunning() {
			// Unlike the underwater check, these events fire every frame. Being out of breath
			// takes priority, and then no running event is raised that frame.
			if(_player.Statistics.OutOfBreath) {
				OnOutOfBreath( true );
			}
			else if(_player.Movement.sprinting) {
				OnToggleRunning( true );
			}
			else {
				OnToggleRunning( false );
			}
		}

		public PrinelixRay GetRay(float distance) {
			// The origin includes the third-person shoulder offset, but the direction is this
			// transform's forward rather than the camera's.
			return new PrinelixRay( transform.position + GetCameraOffset(_cameraMode),
								transform.forward,
								distance);
		}
		
		#region Inspector
		void OnDrawGizmos() {
			Gizmos.color = Color.magenta;
			Gizmos.DrawCube(GetCameraTargetPosition(_cameraMode), Vector3.one * 0.3f);

			Gizmos.color = Color.magenta;
			Gizmos.DrawSphere(GetRay(0).OriginPoint, 0.15f);
		}
		#endregion

		#region Serialized Components
		[SerializeField] Camera _camera;
		[SerializeField] CameraMovement _cameraMovement;
		[SerializeField] MouseLook _mouseLook;
		[SerializeField] Crafting.DraggingJoint _draggingJoint;

		#endregion

		#region Post Processing
		/// <summary>
		/// Layers that block the third-person camera in GetThirdPersonTargetPosition.
		/// </summary>
		[UnityEngine.Serialization.FormerlySerializedAsAttribute("CamOcclusion")]
		[SerializeField] public LayerMask _occlusionMask;
		#endregion

		#region Underwater
		bool _isUnderwater;
		#endregion

		/// <summary>
		/// Set by ForceFirstPersonView and cleared by the next CheckCameraMode call made while the
		/// player is not knocked out.
		/// </summary>
		bool _forcingFirstPerson;

		float _currentCameraDistance;

		PlayerCameraMode _cameraMode;

		//The player this camera belongs to
		IPlayer _player;
		/// <summary>
		/// Lerp rate chosen by the target-position methods: 10 for first person or an occluded
		/// view, and 4 otherwise.
		/// </summary>
		float _camSmooth;
		float _camSmoothTimer;

		PlayerCameraMode _optionsCameraView;
		Camera _lastCamera;
	}
}
