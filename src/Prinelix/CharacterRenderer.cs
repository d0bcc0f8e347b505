/*
 * Drives the player character model: animator layer weights, aim and left-arm IK, difficulty hats,
 * and renderer visibility and shadows. In the menu, Start poses the model, strips its IK and bone
 * physics, and removes this component. In a game, SetPlayer must supply the player before Update
 * or LateUpdate do anything. Both then run only for the local player: Update sets layer masks,
 * holding parameters and IK weights, and LateUpdate moves a smoothed aim target ahead of the
 * camera and points the aim solver at it.
 */
using System;
using System.Collections.Generic;
using Prinelix.Utilities;
using RootMotion.FinalIK;
using Rewired;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace Prinelix
{
	public class CharacterRenderer : MonoBehaviour, INeedPlayerComponent
	{
		/// <summary>
		/// Chooses between the third-person and first-person setups, and is read on every frame.
		/// Changing it at runtime therefore switches layer weights and aim IK strength on the next
		/// frame.
		/// </summary>
		public bool THIRD_PERSON_CHARACTER = false;

		public Transform CameraPosition;

		public Transform CameraRigPosition;

		public Transform WatchPosition;

		public Transform HoldingPosition;

		public Transform ProxyBodyPosition;

		[SerializeField]
		private Animator _animatorController;

		[SerializeField]
		private AnimationEventPlayer _animationEventPlayer;

		[SerializeField]
		private DynamicBone _tiePhysics;

		[SerializeField]
		private LimbIK Left_Arm;

		private float _leftHandIKWeight;

		[SerializeField]
		private AimIK _aimIK;

		private Transform _aimTarget;

		private Vector3 _aimTargetSmooth;

		public Transform watchTargetParent;

		[SerializeField]
		private Transform _aimTargetTransform;

		[FormerlySerializedAs("_characterRenderers")]
		[SerializeField]
		private List<Renderer> _renderers;

		[FormerlySerializedAs("_characterHeadRenderers")]
		[SerializeField]
		private Renderer[] _headRenderers;

		[SerializeField]
		private ArmEffectBase[] _armEffects;

		[SerializeField]
		private InteractiveObject_PLAYER_RAGDOLL _playerRagdoll;

		[SerializeField]
		private RendererPlayerStatusEffectView _sunburnEffect;

		[SerializeField]
		private GameObject _hatEasy;

		[SerializeField]
		private GameObject _hatHard;

		private IPlayer _player;

		private float armCameraFollowSmoothness = 15f;

		public Animator AnimController
		{
			get
			{
				return _animatorController;
			}
		}

		public AnimationEventPlayer AnimationEventPlayer
		{
			get
			{
				return _animationEventPlayer;
			}
		}

		public InteractiveObject_PLAYER_RAGDOLL PlayerRagdoll
		{
			get
			{
				return _playerRagdoll;
			}
		}

		public RendererPlayerStatusEffectView SunburnEffect
		{
			get
			{
				return _sunburnEffect;
			}
		}

		IPlayer INeedPlayerComponent.Player
		{
			get
			{
				return _player;
			}
		}

		/// <summary>
		/// In the menu the character only holds a pose. The animator runs on unscaled time, the IK
		/// and tie-physics components are destroyed, and this component destroys itself, so its
		/// per-frame code never runs. In a game, tie physics stays enabled only for the
		/// third-person model.
		/// </summary>
		private void Start()
		{
			if (Game.State == GameState.None)
			{
				_animatorController.SetTrigger("Menu_Pose");
				_animatorController.updateMode = AnimatorUpdateMode.UnscaledTime;
				UnityEngine.Object.Destroy(_aimIK);
				UnityEngine.Object.Destroy(Left_Arm);
				UnityEngine.Object.Destroy(_tiePhysics);
				UnityEngine.Object.Destroy(this);
			}
			else
			{
				if (_tiePhysics != null)
				{
					if (THIRD_PERSON_CHARACTER)
					{
						_tiePhysics.enabled = true;
					}
					else
					{
						_tiePhysics.enabled = false;
					}
				}
				SetDifficultyHatRenderers();
			}
		}

		/// <summary>
		/// Both per-frame methods return while _player is null. This method passes the player to
		/// the event player and to every arm effect, takes the character's aim target, and builds
		/// the watch target for the left-arm IK.
		/// </summary>
		public void SetPlayer(IPlayer player)
		{
			_player = player;
			_animationEventPlayer.SetPlayer(player);
			for (int i = 0; i < _armEffects.Length; i++)
			{
				_armEffects[i].SetPlayer(player);
			}
			_aimTarget = _player.Character.AimTarget;
			SetupWatchIK();
		}

		private void SetDifficultyHatRenderers()
		{
			// Creative difficulty shows only the easy hat, and hard shows only the hard hat; every
			// other difficulty hides both. A missing hat object is skipped.
			bool flag = Options.CustomSettings.Difficulty == GameDifficulty.CREATIVE;
			bool flag2 = Options.CustomSettings.Difficulty == GameDifficulty.HARD;
			if (_hatEasy != null)
			{
				_hatEasy.SetActive(flag);
			}
			if (_hatHard != null)
			{
				_hatHard.SetActive(flag2);
			}
		}

		public void SetSpyglassRenderers(bool shadowsOnly = false)
		{
			for (int i = 0; i < _renderers.Count; i++)
			{
				_renderers[i].shadowCastingMode = ((!shadowsOnly) ? ShadowCastingMode.On : ShadowCastingMode.ShadowsOnly);
				_renderers[i].receiveShadows = true;
			}
		}

		public void SetHeadRenderers(bool enabled, bool shadowsOnly = false)
		{
			for (int i = 0; i < _headRenderers.Length; i++)
			{
				_headRenderers[i].enabled = enabled;
				_headRenderers[i].shadowCastingMode = ((!shadowsOnly) ? ShadowCastingMode.On : ShadowCastingMode.ShadowsOnly);
				// Shadow receiving follows enabled. With enabled true and shadowsOnly set, the
				// head is not drawn but still casts shadows.
				_headRenderers[i].receiveShadows = enabled;
			}
		}

		public void SetArmEffectActive(bool enabled)
		{
			for (int i = 0; i < _armEffects.Length; i++)
			{
				_armEffects[i].SetActive(enabled);
			}
		}

		public void SetRenderers(bool enabled)
		{
			for (int i = 0; i < _renderers.Count; i++)
			{
				Renderer renderer = _renderers[i];
				renderer.enabled = enabled;
			}
		}

		private void SetupWatchIK()
		{
			// Creates a new target under watchTargetParent at a fixed local pose and gives it to
			// the left-arm solver. Each SetPlayer call adds another such object.
			GameObject gameObject = new GameObject("Watch_IK_Target");
			Transform transform = gameObject.transform;
			transform.transform.parent = watchTargetParent;
			transform.localPosition = new Vector3(-0.2382f, -0.0417f, 0.118f);
			transform.localRotation = Quaternion.Euler(new Vector3(52.206f, -181.599f, -6.622f));
			Left_Arm.solver.target = transform;
		}

		private void Update()
		{
			if (_player == null || !PlayerUtilities.IsLocalPlayer(_player))
			{
				return;
			}
			SetupAnimatorMasks();
			_animatorController.SetBool("HoldingItem", _player.Holder.CheckCurrent());
			// Reads back the bool set just above. The float is 1 only when an item is held and the
			// model is first person.
			_animatorController.SetFloat("HoldingItemFloat", (!_animatorController.GetBool("HoldingItem") || THIRD_PERSON_CHARACTER) ? 0f : 1f);
			// While the animator's watch value exceeds 0.1, the left-hand IK weight ramps up at
			// 3.5 per second, in first person only; otherwise it ramps down. A full change from 0
			// to 1 takes about 0.29 seconds.
			if (_animatorController.GetFloat("watch") > 0.1f)
			{
				if (!THIRD_PERSON_CHARACTER && _leftHandIKWeight <= 1f)
				{
					_leftHandIKWeight += 3.5f * Time.deltaTime;
				}
			}
			else if (_leftHandIKWeight > 0f)
			{
				_leftHandIKWeight -= 3.5f * Time.deltaTime;
			}
			Left_Arm.solver.IKPositionWeight = _leftHandIKWeight;
			Left_Arm.solver.IKRotationWeight = _leftHandIKWeight;
			// Aim IK on both bones is switched off during event animations, climbing, vehicle
			// riding and fire lighting. Otherwise third person gets a light 0.1 and first person
			// gets full weight.
			if (_player.Character.PlayingEventAnimation || _player.Movement.ClimbingLedge || _player.Movement.ClimbingLadder || _player.Movement.Vehicle != null || _player.GameInput.FireLighter.IsLightingFire)
			{
				_aimIK.solver.bones[0].weight = 0f;
				_aimIK.solver.bones[1].weight = 0f;
			}
			else if (THIRD_PERSON_CHARACTER)
			{
				_aimIK.solver.bones[0].weight = 0.1f;
				_aimIK.solver.bones[1].weight = 0.1f;
			}
			else
			{
				_aimIK.solver.bones[0].weight = 1f;
				_aimIK.solver.bones[1].weight = 1f;
			}
		}

		private void LateUpdate()
		{
			if (_player == null || !PlayerUtilities.IsLocalPlayer(_player))
			{
				return;
			}
			if (_player.Movement.inWater)
			{
				_aimTargetTransform.localPosition = new Vector3(_aimTargetTransform.localPosition.x, 4.35f, _aimTargetTransform.localPosition.z);
			}
			else
			{
				_aimTargetTransform.localPosition = new Vector3(_aimTargetTransform.localPosition.x, 0f, _aimTargetTransform.localPosition.z);
			}
			// The target sits 20 units ahead of the player camera and 3.8 units above it. Each
			// frame the smoothed point covers deltaTime times 15 of the remaining gap, about a
			// quarter of it at 60 fps.
			_aimTargetSmooth = Vector3.Lerp(_aimTargetSmooth, _player.PlayerCamera.transform.position + _player.PlayerCamera.transform.up * 3.8f + _player.PlayerCamera.transform.forward * 20f, Time.deltaTime * armCameraFollowSmoothness);
			_aimTarget.transform.position = _aimTargetSmooth;
			_aimIK.solver.transform.LookAt(_aimTarget);
			// After LookAt, the aim axis is the character's forward direction expressed in the
			// solver transform's local space.
			_aimIK.solver.axis = _aimIK.solver.transform.InverseTransformDirection(base.transform.forward);
			_aimIK.solver.IKPosition = _aimTarget.position;
		}

		private void SetupAnimatorMasks()
		{
			// Layers 4 to 7 serve the third-person model and layers 1 to 3 the first-person model;
			// each branch turns off the other set.
			if (THIRD_PERSON_CHARACTER)
			{
				_animatorController.SetLayerWeight(1, 0f);
				_animatorController.SetLayerWeight(2, 0f);
				_animatorController.SetLayerWeight(3, 0f);
				_animatorController.SetLayerWeight(4, 1f);
				_animatorController.SetLayerWeight(5, 1f);
				_animatorController.SetLayerWeight(6, 1f);
				_animatorController.SetLayerWeight(7, 1f);
			}
			else
			{
				_animatorController.SetLayerWeight(4, 0f);
				_animatorController.SetLayerWeight(5, 0f);
				_animatorController.SetLayerWeight(6, 0f);
				_animatorController.SetLayerWeight(7, 0f);
				_animatorController.SetLayerWeight(1, 1f);
				_animatorController.SetLayerWeight(2, 1f);
				_animatorController.SetLayerWeight(3, 1f);
			}
			// Runs after the branch above, so event animations and climbing override both sets and
			// leave layers 1 to 7 at zero.
			if (_player.Character.PlayingEventAnimation || _player.Movement.ClimbingLadder || _player.Movement.ClimbingLedge)
			{
				_animatorController.SetLayerWeight(1, 0f);
				_animatorController.SetLayerWeight(2, 0f);
				_animatorController.SetLayerWeight(3, 0f);
				_animatorController.SetLayerWeight(4, 0f);
				_animatorController.SetLayerWeight(5, 0f);
				_animatorController.SetLayerWeight(6, 0f);
				_animatorController.SetLayerWeight(7, 0f);
			}
		}
	}
}
