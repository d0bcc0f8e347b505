/*
 * Drives a player's visible body. It spawns a first-person copy and a third-person copy of one
 * character prefab, and sends animator parameter and crossfade calls to both. It also moves shared
 * transforms (camera rig, held item, item proxies, watch) onto whichever copy is shown. SetPlayer
 * must run first, because most members dereference the player or the copies. Each frame, Update
 * eases toward the current character position target and samples velocity and mouse turn, which
 * Moving turns into locomotion parameters. _playingAnimation, set by the animation coroutines,
 * suppresses the watch check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using System;
using MEC;

namespace Prinelix
{
	public class Character : MonoBehaviour, INeedPlayerComponent
	{
		/// <summary>
		/// Raised by CheckWatch on every frame the watch is held under the allowed conditions, not
		/// only on the first one.
		/// </summary>
		public event Action ShowLeftArm;
		protected virtual void OnShowLeftArm ()
		{
			ShowLeftArm?.Invoke ();
		}

		/// <summary>
		/// Raised once by CheckWatch, on the first frame the watch stops showing.
		/// </summary>
		public event Action HideLeftArm;
		protected virtual void OnHideLeftArm ()
		{
			HideLeftArm?.Invoke ();
		}

		/// <summary>
		/// Set by SetCameraMode. SetPositions reads it to choose which copy's CameraPosition holds
		/// the camera rig.
		/// </summary>
		private bool					_viewingThirdPerson;
		/// <summary>
		/// Prefabs indexed by gender id. CreateCharacters reads entry 0 or 1, so at least two
		/// entries are needed.
		/// </summary>
		[FormerlySerializedAs ( "PlayerCharacters" )]
		[SerializeField] private CharacterRenderer[]		_playerCharacters;
		/// <summary>
		/// CreateCharacters replaces both copies with fresh instances, so any serialized values are
		/// overwritten when SetPlayer runs.
		/// </summary>
		[SerializeField] private CharacterRenderer			_characterFirstPerson;
		[SerializeField] private CharacterRenderer			_characterThirdPerson;
		public CharacterRenderer CharacterFirstPerson { get { return _characterFirstPerson; } }
		public CharacterRenderer CharacterThirdPerson { get { return _characterThirdPerson; } }

		[FormerlySerializedAs ( "_cameraTarget" )]
		[SerializeField]
		private Transform _cameraRigTransform;
		public Transform CameraRigTransform { get { return _cameraRigTransform; } }

		[FormerlySerializedAs ( "WatchPosition" )]
		[SerializeField]
		private Transform _watchPosition;
		public Transform WatchPosition { get { return _watchPosition; } }
		

		[FormerlySerializedAs ( "HoldingPosition" )]
		[SerializeField] private Transform _holdingPosition;
		[FormerlySerializedAs ( "ItemProxiesHand" )]
		[SerializeField] private Transform _itemProxiesHand;
		[FormerlySerializedAs ( "ItemProxiesBody" )]
		[SerializeField] private Transform _itemProxiesBody;
		[FormerlySerializedAs ( "Animater" )]
		[SerializeField] private Animater _animater;
		public Transform HoldingPosition { get { return _holdingPosition; } }
		public Transform ItemProxiesHand { get { return _itemProxiesHand; } }
		public Transform ItemProxiesBody { get { return _itemProxiesBody; } }
		public Animater Animater { get { return _animater; } }


		[FormerlySerializedAs ( "AnimatorOverrideController" )]
		[SerializeField] private AnimatorOverrideController _animatorOverrideController;
		public AnimatorOverrideController AnimatorOverrideController { get { return _animatorOverrideController; } }

		[SerializeField] private Transform _playerCharacterPosition;
		public Transform PlayerCharacterPosition { get { return _playerCharacterPosition; } }
		[SerializeField] private Transform _currentCharacterPosition;
		/// <summary>
		/// The target that Update eases toward and that RefreshPosition and RefreshRotation snap
		/// to. It must be assigned before Update runs with a player.
		/// </summary>
		public Transform CurrentCharacterPosition { get { return _currentCharacterPosition; } set { _currentCharacterPosition = value; } }

		[FormerlySerializedAs ( "AimTarget" )]
		[SerializeField] private Transform _aimTarget;
		public Transform AimTarget { get { return _aimTarget; } }

		/// <summary>
		/// The smoothed pose written to this transform. It is kept here so that each Lerp continues
		/// from the previous frame's value.
		/// </summary>
		private Vector3										_aimIKTargetPos;
		private Quaternion									_aimIKTargetRot;
		private Vector3										_playerVelocity;
		private Vector3										_playerLocalVelocity;
		private float										_mouseTurning;
		/// <summary>
		/// Written only through the property. While true, CheckWatch keeps the watch lowered.
		/// </summary>
		private bool _playingEventAnimation;
		public bool PlayingEventAnimation
		{
			get { return _playingEventAnimation; }
			set { _playingEventAnimation = value; }
		}

		/// <summary>
		/// Set by the use, sequence and event animation coroutines, and cleared by them and by
		/// PlayIdleAnimation. CheckWatch returns early while it is set.
		/// </summary>
		[ShowInInspector]
		private bool _playingAnimation;
		public Transform LadderHelperPosition { get { return _ladderHelperPosition; } }
		private Transform _ladderHelperPosition;

		private IPlayer _player;
		IPlayer INeedPlayerComponent.Player { get { return _player; } }


		private bool _showingLeftArm = false;

		private float inputX;
		private float inputY;

		/// <summary>
		/// CreateCharacters must run before Initialize, because Initialize reads
		/// _characterFirstPerson.
		/// </summary>
		public void SetPlayer( IPlayer player )
		{
			_player = player;
			_player.PlayerCamera.RenderingCameraChanged += PlayerCamera_RenderingCameraChanged;

			CreateCharacters ( player );
			Initialize ();
		}

		/// <summary>
		/// Player 0 gets prefab 1 when the female option is set and prefab 0 otherwise; every other
		/// player gets the opposite. For example, with the female option, player 0 gets index 1 and
		/// Gender 1, and player 1 gets index 0 and Gender 0.
		/// </summary>
		private void CreateCharacters ( IPlayer player )
		{
			// Check character count
			if ( player.Id > _playerCharacters.Length )
				Debug.LogError ( "Character :: Not Enough Assigned 'PlayerCharacters' for number of players" );

			// Set player gender based on start screen setting and create character based on player
			CharacterRenderer character = _playerCharacters [ 0 ];

			bool femaleChar = Options.CustomSettings.CharacterGender == GameCharacterGender.FEMALE;

			if ( player.Id == 0 )
			{
				int id = femaleChar ? 1 : 0;
				character = _playerCharacters [ id ];
				_player.Gender = id;
			}
			else
			{
				int id = femaleChar ? 0 : 1;
				character = _playerCharacters [ id ];
				_player.Gender = id;
			}


			// Create first person character
			_characterFirstPerson = Instantiate ( character, transform.position, transform.rotation, transform );
			_characterFirstPerson.gameObject.name = "FirstPerson";
			// Both copies come from the same prefab, parented to this object at its pose.
			// THIRD_PERSON_CHARACTER is what sets them apart.
			_characterFirstPerson.THIRD_PERSON_CHARACTER = false;
			_characterFirstPerson.SetPlayer ( player );

			// Create third person character
			_characterThirdPerson = Instantiate ( character, transform.position, transform.rotation, transform );
			_characterThirdPerson.gameObject.name = "ThirdPerson";
			_characterThirdPerson.THIRD_PERSON_CHARACTER = true;
			_characterThirdPerson.SetPlayer ( player );
		}

		private void Initialize ()
		{
			// Override animation clips
			_animatorOverrideController = new AnimatorOverrideController ();
			// The override controller wraps the first-person copy's controller. PlayUseAnimation
			// and PlayAnimation_Sequence look clips up by name in it.
			AnimatorOverrideController.runtimeAnimatorController = _characterFirstPerson.AnimController.runtimeAnimatorController;

			// Ladder helper
			_ladderHelperPosition = new GameObject ( "LadderHelperPosition" ).transform;
			// The ladder helper sits at the origin of this object's parent, not under a character
			// copy.
			_ladderHelperPosition.parent = transform.parent;
			_ladderHelperPosition.localPosition = Vector3.zero;

			// Stupid hand watch
			_watchPosition.transform.parent = _characterFirstPerson.WatchPosition;
			// The watch starts on the first-person copy. PlayerCamera_RenderingCameraChanged moves
			// it later.
			_watchPosition.localPosition = Vector3.zero;
			_watchPosition.localRotation = Quaternion.identity;
		}

		public void RefreshPosition()
		{
			// Snaps straight to the target and resets the smoothing start, skipping Update's
			// easing.
			_aimIKTargetPos = _currentCharacterPosition.position;
			transform.position = _aimIKTargetPos;
		}

		public void RefreshRotation()
		{
			_aimIKTargetRot = _currentCharacterPosition.rotation;
			transform.rotation = _aimIKTargetRot;
		}

		void OnDestroy() 
		{
			// Unsubscribes only while both the player and its camera still exist.
			if ( _player != null && _player.PlayerCamera != null )
			{
				_player.PlayerCamera.RenderingCameraChanged -= PlayerCamera_RenderingCameraChanged;
			}
		}

		public void SpyGlassRendering( bool value )
		{
			// Spyglass state goes only to the first-person copy.
			_characterFirstPerson.SetSpyglassRenderers ( value );
		}

		/// <summary>
		/// When ourCamera is true, each copy shows only in its own camera mode, and shared
		/// transforms attach to the first-person copy when arms show, otherwise to the third-person
		/// copy. When it is false, the third-person copy is fully shown and everything attaches to
		/// it. Each reparent resets local position, rotation and scale so that items sit exactly on
		/// the new anchor.
		/// </summary>
		void PlayerCamera_RenderingCameraChanged ( bool ourCamera )
		{
			if ( ourCamera )
			{
				// // // // First Person
				bool showArms = _player.PlayerCamera.CameraMode == PlayerCameraMode.First;
				_characterFirstPerson.SetRenderers ( showArms );
				_characterFirstPerson.SetArmEffectActive ( showArms );
				_characterFirstPerson.SetHeadRenderers ( showArms, true );

				// // // // Third Person
				bool showBody = _player.PlayerCamera.CameraMode == PlayerCameraMode.Third;
				_characterThirdPerson.SetRenderers ( showBody );
				_characterThirdPerson.SetArmEffectActive ( showBody );
				_characterThirdPerson.SetHeadRenderers ( showBody, false );

				// // // Holding Position
				_holdingPosition.parent = showArms ? _characterFirstPerson.HoldingPosition : _characterThirdPerson.HoldingPosition;
				_holdingPosition.localPosition = Vector3.zero;
				_holdingPosition.localRotation = Quaternion.identity;
				_holdingPosition.localScale = Vector3.one;

				// // // Item proxies
				_itemProxiesHand.parent = showArms ? _characterFirstPerson.HoldingPosition : _characterThirdPerson.HoldingPosition;
				_itemProxiesHand.localPosition = Vector3.zero;
				_itemProxiesHand.localRotation = Quaternion.identity;
				_itemProxiesHand.localScale = Vector3.one;

				_itemProxiesBody.parent = showArms ? _characterFirstPerson.ProxyBodyPosition : _characterThirdPerson.ProxyBodyPosition;
				_itemProxiesBody.localPosition = Vector3.zero;
				_itemProxiesBody.localRotation = Quaternion.identity;
				_itemProxiesBody.localScale = Vector3.one;

				// // // Watch
				_watchPosition.transform.parent = showArms ? _characterFirstPerson.WatchPosition : _characterThirdPerson.WatchPosition;
				_watchPosition.localPosition = Vector3.zero;
				_watchPosition.localRotation = Quaternion.identity;
				_watchPosition.localScale = Vector3.one;
			}
			else
			{
				// // // // First Person
				_characterFirstPerson.SetRenderers ( false );
				_characterFirstPerson.SetArmEffectActive ( false );
				_characterFirstPerson.SetHeadRenderers ( false, false );

				// // // // Third Person
				_characterThirdPerson.SetRenderers ( true );
				_characterThirdPerson.SetArmEffectActive ( true );
				_characterThirdPerson.SetHeadRenderers ( true, false );

				// // // Holding Position
				_holdingPosition.parent = _characterThirdPerson.HoldingPosition;
				_holdingPosition.localPosition = Vector3.zero;
				_holdingPosition.localRotation = Quaternion.identity;
				_holdingPosition.localScale = Vector3.one;

				// // // Item proxies
				_itemProxiesHand.parent = _characterThirdPerson.HoldingPosition;
				_itemProxiesHand.localPosition = Vector3.zero;
				_itemProxiesHand.localRotation = Quaternion.identity;
				_itemProxiesHand.localScale = Vector3.one;

				_itemProxiesBody.parent = _characterThirdPerson.ProxyBodyPosition;
				_itemProxiesBody.localPosition = Vector3.zero;
				_itemProxiesBody.localRotation = Quaternion.identity;
				_itemProxiesBody.localScale = Vector3.one;

				// // // Watch
				_watchPosition.transform.parent = _characterThirdPerson.WatchPosition;
				_watchPosition.localPosition = Vector3.zero;
				_watchPosition.localRotation = Quaternion.identity;
				_watchPosition.localScale = Vector3.one;
			}
		}

		public void SetCameraMode(PlayerCameraMode mode)
		{
			// With one registered player, the visibility pass runs here directly. Otherwise
			// visibility changes only through the RenderingCameraChanged handler.
			_viewingThirdPerson = mode == PlayerCameraMode.Third;

			SetPositions ();

			if ( PlayerRegistry.AllPlayers.Count == 1 )
				PlayerCamera_RenderingCameraChanged ( true );
		}

		private void SetPositions()
		{
			// Puts the camera rig on the active copy, with reset local pose and scale, and enables
			// only that copy's AnimationEventPlayer.
			if ( _viewingThirdPerson )
			{
				_cameraRigTransform.transform.parent = _characterThirdPerson.CameraPosition;
				_cameraRigTransform.localPosition = Vector3.zero;
				_cameraRigTransform.localRotation = Quaternion.identity;
				_cameraRigTransform.localScale = Vector3.one;

				_characterFirstPerson.AnimationEventPlayer.enabled = false;
				_characterThirdPerson.AnimationEventPlayer.enabled = true;
			}
			else
			{
				_cameraRigTransform.transform.parent = _characterFirstPerson.CameraPosition;
				_cameraRigTransform.localPosition = Vector3.zero;
				_cameraRigTransform.localRotation = Quaternion.identity;
				_cameraRigTransform.localScale = Vector3.one;

				_characterThirdPerson.AnimationEventPlayer.enabled = false;
				_characterFirstPerson.AnimationEventPlayer.enabled = true;
			}
		}

		private void Update()
		{
			// Does nothing until SetPlayer has run.
			if ( _player == null )
				return;

			CheckWatch ();

			float rotationSpeed = 100f;
			float positionSpeed = 100f;

			// With a speed of 100, t is 1 or more at frame times of 0.01 s or longer, and Lerp
			// clamps it. At 60 fps (t about 1.67) the pose lands on the target each frame; it lags
			// only above 100 fps.
			_aimIKTargetPos = Vector3.Lerp( _aimIKTargetPos, _currentCharacterPosition.position, Time.deltaTime * positionSpeed );
			_aimIKTargetRot = Quaternion.Lerp( _aimIKTargetRot, _currentCharacterPosition.rotation, Time.deltaTime * rotationSpeed );
			transform.position = _aimIKTargetPos;
			transform.rotation = _aimIKTargetRot;

			_playerVelocity = _player.Movement.GetVelocity ();
			// Local velocity is zero while in a vehicle, so Moving then sees no motion.
			_playerLocalVelocity = _player.Movement.Vehicle != null ? Vector3.zero : transform.InverseTransformDirection ( _playerVelocity );
			// Eases toward input axis 2 at rate 8, and toward zero while movement is busy. Moving
			// uses it for the heading when standing still.
			_mouseTurning = Mathf.Lerp ( _mouseTurning, _player.Movement.IsBusy ? 0f : _player.Input.GetAxis ( 2 ), Time.deltaTime * 8f );
		}

		public void CrossFade( string name, float transitionTime = 0.3f, int layer = -1, float offset = 0f )
		{
			// Both copies get identical calls so their animator states stay matched. The setters
			// below follow the same pattern.
			_characterFirstPerson.AnimController.CrossFade( name, transitionTime, layer, offset );
			_characterThirdPerson.AnimController.CrossFade( name, transitionTime, layer, offset );
		}

		public void SetTrigger( string name )
		{
			_characterFirstPerson.AnimController.SetTrigger( name );
			_characterThirdPerson.AnimController.SetTrigger( name );
		}

		public void SetFloat( string name, float val )
		{
			_characterFirstPerson.AnimController.SetFloat( name, val );
			_characterThirdPerson.AnimController.SetFloat( name, val );
		}

		public void SetInteger( string name, int val )
		{
			_characterFirstPerson.AnimController.SetInteger ( name, val );
			_characterThirdPerson.AnimController.SetInteger( name, val );
		}

		public void SetBool( string name, bool val )
		{
			_characterFirstPerson.AnimController.SetBool ( name, val );
			_characterThirdPerson.AnimController.SetBool( name, val );
		}



		public void Hold( IPickupable pickupable )
		{
			// A missing or destroyed item falls back to the empty idle. Otherwise the item's local
			// pose is set relative to its current parent.
			if ( pickupable.IsNullOrDestroyed () )
			{
				PlayIdleAnimation ( AnimationType.NONE );
				return;
			}

			pickupable.transform.localPosition = pickupable.LocalHoldingPosition;
			pickupable.transform.localEulerAngles = pickupable.LocalHoldingRotation;

			PlayIdleAnimation ( pickupable.Idle );
		}

		public void PlayPickupAnimation()
		{
			// The pickup animation plays on layer 8 only.
			CrossFade ( "Pickup Item", 0.2f, 8 );
		}

		public void PlayWarmUpCharacterAnimation ( int val = 0 )
		{
			// The pose index is set before the trigger fires.
			SetInteger ( "Warm_Up_Pose", val );
			PlayEventAnimation ( "Warm_Up" );
		}

		public void PlayDeathAnimation()
		{
			PlayEventAnimation ( "Death" );
		}

		/// <summary>
		/// A call with only a name binds to this trigger overload, not to the coroutine of the same
		/// name below.
		/// </summary>
		public void PlayEventAnimation( string animName )
		{
			SetTrigger ( animName );
		}
		
		/// <summary>
		/// For example, with a 2 s clip, speed -2, delay 0.25 and percentage 0.3, the length is 1
		/// s. The start offset is 0.3, because the speed is negative. The callback fires after 0.25
		/// s, and the flag clears 0.75 s later.
		/// </summary>
		public IEnumerator PlayUseAnimation( AnimationType type, float animationSpeed, float percentage, float delay, bool useAnimation = true, Action Callback = null )
		{
			_playingAnimation = true;

			string typeName = type.ToString ();
			AnimationClip clip = _player.Character.AnimatorOverrideController [ typeName ];
			// Without a clip, the callback still fires and the flag clears immediately.
			if ( clip == null )
			{
				Callback?.Invoke ();
				_playingAnimation = false;
				yield break;
			}

			float animationLength = clip.length / Mathf.Abs ( animationSpeed );

			// Despite the name, delay works as a fraction of the length here, and the wait below
			// uses the resulting seconds.
			float useDelay = animationLength * delay;
			float leftOver = animationLength - useDelay;
			_playingAnimation = true;

			if ( animationSpeed == 0 )
				animationSpeed = 1f;
			SetFloat ( "ItemReverseSpeed", animationSpeed );
			SetFloat ( "ItemUseSpeed", animationSpeed );

			// Negative speeds start at percentage and positive ones at 1 - percentage, as the
			// normalized offset into the state.
			float animationVal = ( animationSpeed < 0 ) ? percentage : 1f - percentage;
			// Full body uses layers 3, 6 and 7; arms only uses layers 2 and 5.
			if ( useAnimation ) // Full Body
			{
				CrossFade ( typeName, 0.1f, 3, animationVal );
				CrossFade ( typeName, 0.33f, 6, animationVal );
				CrossFade ( typeName, 0.33f, 7, animationVal );
			}
			else // Arms Only
			{
				CrossFade ( typeName, 0.1f, 2, animationVal );
				CrossFade ( typeName, 0.33f, 5, animationVal );
			}

			yield return new WaitForSeconds ( useDelay );
			Callback?.Invoke ();

			if ( leftOver > 0 )
			{
				yield return new WaitForSeconds ( leftOver );
			}

			_playingAnimation = false;
		}

		public void PlayUseAnimation(string typeName, float animationSpeed = 1f )
		{
			if ( animationSpeed == 0 )
				animationSpeed = 1f;
			SetFloat ( "ItemReverseSpeed", animationSpeed );
			SetFloat ( "ItemUseSpeed", animationSpeed );
			CrossFade ( typeName, 0.1f, 3 );
			CrossFade ( typeName, 0.33f, 6 );
			CrossFade ( typeName, 0.33f, 7 );
		}

		public float PlayAnimationAsync( string name )
		{
			// The returned float is MEC's wait value, meant to be yielded inside a MEC coroutine.
			float time = Timing.WaitUntilDone ( PlayAnimation ( name ) );
			return time;
		}

		public CoroutineHandle PlayAnimation( string name )
		{
			return Timing.RunCoroutine (PlayAnimation_Sequence ( name ));
		}

		public IEnumerator<float> PlayAnimation_Sequence( string clipName )
		{
			// Crossfades on the default layer and layer 7. It then holds _playingAnimation for the
			// clip's length, ignoring the animator speed.
			_playingAnimation = true;

			AnimationClip clip = _player.Character.AnimatorOverrideController [ clipName ];
			if ( clip != null )
			{
				CrossFade ( clipName, 0.1f );
				CrossFade ( clipName, 0.1f, 7 );

				yield return Timing.WaitForSeconds ( clip.length );
			}

			_playingAnimation = false;
		}

		public IEnumerator PlayEventAnimation ( string animationClip, float WaitTime = 0f, float AnimationSpeed = 1f )
		{
			// Only holds _playingAnimation for WaitTime seconds.
			_playingAnimation = true;
			yield return new WaitForSeconds ( WaitTime );
			_playingAnimation = false;
		}



		public void PlayIdleAnimation( AnimationType type )
		{
			// NONE maps to the state named "NULL".
			PlayIdleAnimation ( type == AnimationType.NONE ? "NULL" : type.ToString () );
		}

		public void PlayIdleAnimation( string clipName )
		{
			// Fades layers 2 and 5 to NULL and steps both animators 0.1 s, all before the idle
			// crossfades on layers 1, 2, 4 and 5 are issued.
			_playingAnimation = false;
			CrossFade ( "NULL", 0.5f, 2 );
			CrossFade ( "NULL", 0.5f, 5 );
			_characterFirstPerson.AnimController.Update ( 0.1f );
			_characterThirdPerson.AnimController.Update ( 0.1f );

			CrossFade ( clipName, 0.2f, 1 );
			CrossFade ( clipName, 0.2f, 2 );
			CrossFade ( clipName, 0.5f, 4 );
			CrossFade ( clipName, 0.5f, 5 );
		}

		public void ShowCurrentItem()
		{
			_player.Holder.ShowCurrent ();
			// Falls back to the empty idle when the holder has no live object.
			PlayIdleAnimation ( ( _player.Holder.CurrentObject.IsNullOrDestroyed () ) ? AnimationType.NONE : _player.Holder.CurrentObject.Idle );
		}

		public void HideCurrentItem()
		{
			_player.Holder.HideCurrent ();
			PlayIdleAnimation ( "NULL" );
		}

		public void NoNull( bool value )
		{
			SetBool ( "nonull", value );
		}

		private void CheckWatch()
		{
			// The watch is button 11 and is blocked on ladders, on ledges and during event
			// animations. While the watch is shown, first-person view is forced and watch is set
			// to 1 every frame, but ScaleWatch runs only on the first frame.
			if ( _playingAnimation )
				return;

			if ( _player.Input.GetButton ( 11 ) && !_player.Movement.ClimbingLadder && !_player.Movement.ClimbingLedge && !_playingEventAnimation )
			{
				if ( !_showingLeftArm )
				{
					ScaleWatch ();
				}

				OnShowLeftArm ();
				_showingLeftArm = true;

				SetFloat ("watch", 1f );

				// Force first person
				_player.PlayerCamera.ForceFirstPersonView ();
			}
			else
			{
				if ( _showingLeftArm )
				{
					OnHideLeftArm ();
					_showingLeftArm = false;
				}

				SetFloat ("watch", 0f );
			}
		}

		private void ScaleWatch()
		{
			// For example, FOV 75 gives fovPercentage 0.5 and offset -0.01 + 0.0125 = 0.0025. FOV
			// 60 gives 0.015 and FOV 90 gives -0.01. Values outside 60 to 90 extrapolate. Being
			// submerged without floating raises the base to 0.01.
			float currentFOV = _player.PlayerCamera.Camera.fieldOfView;
			float FOVMax = 90f;
			float FOVMin = 60f;

			float fovPercentage = ( FOVMax - currentFOV ) / ( FOVMax - FOVMin );
			float offsetMax = -0.01f;
			float offsetMin = 0.025f;

			if ( _player.Movement.inWater && !_player.Movement.isFloating )
				offsetMax = 0.01f;

			float offset = offsetMax + ( offsetMin * fovPercentage );

			_characterFirstPerson.watchTargetParent.transform.localPosition = new Vector3 ( 0f, 0f, offset );
		}

		public void Moving( float inputXRaw, float inputYRaw )
		{
			// Heading and Direction ease toward raw input at rate 3. Every state float is zeroed
			// each call and only the first matching branch sets its own, in the order ladder,
			// water, ground, falling.
			inputX = Mathf.Lerp ( inputX, inputXRaw, Time.deltaTime * 3f );
			inputY = Mathf.Lerp ( inputY, inputYRaw, Time.deltaTime * 3f );

			SetFloat ( "Heading", inputX );
			SetFloat ( "Direction", inputY );

			SetFloat ( "crouch", 0f );
			SetFloat ( "swim", 0f );
			SetFloat ( "Climb", 0f );
			SetFloat ( "fall", 0f );

			float speed = 0f;
			
			// The components are swapped: .z holds local x and .x holds local z, so the .z < -0.01
			// checks below read local x.
			Vector3 localVelocityXZ = new Vector3 ( _playerLocalVelocity.z, 0f, _playerLocalVelocity.x );
			if ( _player.Movement.ClimbingLadder && _player.Movement.activeLadder )
			{

				if ( _player.Movement.activeLadder.gameObject.GetComponent<Ladders> ().isTree )
					SetFloat ( "Climb", 2f );
				else
					SetFloat ( "Climb", 1f );

				// Vertical local speed beyond ±0.005 picks climbing up (1) or down (-1).
				if ( _playerLocalVelocity.y > 0.005f )
				{
					speed = 1f;
				}
				else if ( _playerLocalVelocity.y < -0.005f )
				{
					speed = -1f;
				}
				else
				{
					speed = 0f; 
				}
			}
			else if ( _player.Movement.inWater )
			{
				// Floating and submerged both set swim to 2 above 0.01 horizontal speed, and to 1
				// otherwise.
				if ( _player.Movement.isFloating )
				{
					if( localVelocityXZ.magnitude > 0.01f)
						SetFloat ( "swim", 2f );	// Swimming
					else
						SetFloat ( "swim", 1f );	// Floating
				}
				else
				{
					if ( localVelocityXZ.magnitude > 0.01f )
						SetFloat ( "swim", 2f );	// Swimming
					else
						SetFloat ( "swim", 1f );	// Treading water
				}
			}
			else if ( _player.Movement.grounded )
			{
				CheckBrokenBones ();

				if ( _player.Movement.crouched )
				{
					SetFloat ( "crouch", 1f );
					// Check for forwards movement only
					if ( localVelocityXZ.magnitude > 0.01f )
					{
						if ( localVelocityXZ.z < -0.01f )
						{
							speed = -1f;
						}
						else
						{
							speed = 1f;
						}
					}
					else
					{
						speed = 0f;
					}
				}
				else
				{
					// When sprinting and still, speed stays 0 and the mouse-turn heading is
					// skipped.
					if ( _player.Movement.sprinting )
					{
						// Force running forwards
						if ( localVelocityXZ.magnitude > 0.01f )
							speed = 2f;
					}
					else 
					{
						// Standing still overwrites Heading with a tenth of the smoothed mouse
						// turn.
						if ( localVelocityXZ.magnitude > 0.01f )
						{
							if ( localVelocityXZ.z < -0.01f )
							{
								speed = -1f;
							}
							else
							{
								speed = 1f;
							}
						}
						else
						{
							// Check for mouse movement
							SetFloat ( "Heading", _mouseTurning * 0.1f );
						}
					}
				}
			}
			else if ( _playerVelocity.y < 0f && _player.Movement.falling )
			{
				// fall is set only when airborne, moving downward and reported as falling.
				SetFloat ( "fall", 1f );
			}

			// Force speed to 0 if on moving platforms or other vehicles
			if ( _player.Movement.activePlatform != null || _player.Movement.Vehicle != null)
				SetFloat("speed", 0f);

			SetFloat ( "speed", speed );
		}

		public IEnumerator ClimbAnimation()
		{
			// Holds LedgeClimb for 1.688 s, then finishes the climb. It must be started as a Unity
			// coroutine.
			SetFloat ( "LedgeClimb", 1f );
			yield return new WaitForSeconds ( 1.688f );
			SetFloat ( "LedgeClimb", 0f );
			_player.Movement.FinishLedgeClimb ();
		}

		public void Jump()
		{
			// Each call starts its own timer, which resets jump after 0.617 s.
			SetFloat ( "jump", 1f );
			StartCoroutine ( jumptimer ( 0.617f ) );
		}

		private IEnumerator jumptimer ( float waitTime )
		{
			yield return new WaitForSeconds ( waitTime );
			SetFloat ( "jump", 0f );
		}

		public void Sliding()
		{

		}

		public void Land()
		{
			// Land and Fall_Land both just clear fall.
			SetFloat ( "fall", 0f );
		}

		public void Fall_Land()
		{
			SetFloat ( "fall", 0f );
		}

		private void CheckBrokenBones()
		{
			// Runs only from Moving's grounded branch, so Limping keeps its last value elsewhere.
			bool legInjured = _player.Statistics.HasStatusEffect ( StatusEffect.BROKEN_BONES );
			SetBool ( "Limping", legInjured );
		}

		public void DoSunburnEffect( float value )
		{
			// The sunburn effect applies only to the first-person copy.
			_characterFirstPerson.SunburnEffect.DoEffect ( value );
		}
	}
}
