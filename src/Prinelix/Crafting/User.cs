/*
 * Reads the held item's input and runs its primary use or its charged secondary use as coroutines
 * that drive character animations and camera field of view. CheckInput is the entry point. It does
 * nothing while a sequence runs or polling is off, and otherwise validates the held object before
 * starting a sequence. Each sequence stops this component's other coroutines, sets itself as the
 * controller's CurrentHandler and clears it at the end. _dechargePercent carries a partial charge
 * from an interrupted decharge into the next charge. Initialize and SetPlayer must run before
 * CheckInput, since it dereferences both fields.
 */
using Prinelix.Utilities;
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Crafting
{
	public class User : MonoBehaviour, IGameInputHandler, INeedPlayerComponent
	{
		private IPlayer _player;
		private IGameInputController _controller;

		IPlayer INeedPlayerComponent.Player
		{
			get { return _player; }
		}

		private bool _isBusy = false;
		[SerializeField] private float _zoomSpeed = 2;
		private bool _poll = true;
		/// <summary>
		/// Fraction of the secondary idle clip left to play when charging starts; 1 means charging
		/// from empty. Decharge lowers it when drag is pressed again, and ZoomOut_Sequence sets it
		/// back to 1.
		/// </summary>
		private float _dechargePercent = 1;

		public void Initialize(IGameInputController controller)
		{
			_controller = controller;
		}

		public void SetPlayer(IPlayer player)
		{
			_player = player;
		}

		public void SetEnabled(bool enabled)
		{
			_poll = enabled;
		}
		
		#region Execution

		public void CheckInput()
		{
			// _isBusy also blocks held-drag input from restarting the secondary sequence on every
			// call while one is running.
			if (_isBusy || !_poll) return;
			if (_player.Input.GetButtonDown(RewiredAction.Use_Item))
			{
				if(_player.Holder.CurrentObject is IUseable usable && ValidatePrimary(usable))
				{
					DoPrimaryAction(usable);
				}
			}
			else if (_player.Input.GetButtonDown(RewiredAction.Drag_Item) || _player.Input.GetButton(RewiredAction.Drag_Item))
			{
				if (_player.Holder.CurrentObject is IChargeable chargeable && ValidateSecondary(chargeable))
				{
					DoSecondaryAction(chargeable);
				}
			}
		}

		private bool ValidatePrimary(IUseable usable)
		{
			return usable.IsNullOrDestroyed() == false
				&& usable.CanUse
				&& usable.ValidatePrimary(_controller.Raycaster.CurrentObject)
				&& _player.Movement.ClimbingLadder == false
				&& _player.Movement.ClimbingLedge == false
				&& _player.Movement.UsingContraints.HasConstraint(usable.UsingConstraints) == false;
		}
		private bool ValidateSecondary(IChargeable chargeable)
		{
			// Secondary validation passes null as the target, whereas primary validation checks
			// the raycaster's current object.
			return chargeable.IsNullOrDestroyed() == false
				&& chargeable.CanUseSecondary
				&& chargeable.ValidateSecondary(null)
				&& _player.Movement.ClimbingLadder == false
				&& _player.Movement.ClimbingLedge == false
				&& _player.Movement.UsingContraints.HasConstraint(chargeable.UsingConstraints) == false;
		}

		private void DoPrimaryAction(IUseable useable)
		{
			// StopAllCoroutines ends every coroutine on this component, including an unfinished
			// zoom or decharge from an earlier sequence.
			StopAllCoroutines();
			StartCoroutine(PrimaryAction_Sequence(useable));
		}

		private void DoSecondaryAction(IChargeable chargeable)
		{
			StopAllCoroutines();
			StartCoroutine(SecondaryAction_Sequence(chargeable));
		}

		private IEnumerator PrimaryAction_Sequence(IUseable useable)
		{
			_controller.CurrentHandler = this;
			_isBusy = true;

			bool stop = false;
			while (stop == false && useable.IsNullOrDestroyed() == false)
			{
				// Yielding the returned Coroutine waits until the use animation finishes before
				// checking whether to repeat; repetition ends on button release, item loss, single
				// use or failed validation.
				yield return Use(useable, _controller.Raycaster.CurrentObject);
				if (_player.Input.GetButton(RewiredAction.Use_Item) == false
					|| _player.Holder.CurrentObject.IsNullOrDestroyed()
					|| useable.SingleUse
					|| ValidatePrimary(useable) == false)
				{
					stop = true;
				}
			}

			_isBusy = false;
			_controller.CurrentHandler = null;
			_controller.Raycaster.Reset();
		}

		private Coroutine Use(IUseable useable, IBase obj)
		{
			// The object path is taken only when the item supports it and a live target exists;
			// inside it, damageable targets get the PrimaryOnObject animation.
			IEnumerator routine = (useable.CanUseOnObjects && obj.IsNullOrDestroyed() == false) ?
				UseOnObject_Sequence(useable, obj) : Use_Sequence(useable);
			return StartCoroutine(routine);
		}

		private IEnumerator Use_Sequence(IUseable useable)
		{
			yield return _player.Character.Animater.Play(useable.Primary, useable.Use);
		}

		private IEnumerator UseOnObject_Sequence(IUseable useable, IBase obj)
		{
			yield return _player.Character.Animater.Play(obj.IsDamageable ? useable.PrimaryOnObject : useable.Primary, () => 
			{
				useable.UseOnObject(obj);
			});
		}
		
		private IEnumerator SecondaryAction_Sequence(IChargeable chargeable)
		{
			_controller.CurrentHandler = this;
			_isBusy = true;

			bool stop = false;
			bool used = false;
			bool zoom = true;
			bool charged = false;
			bool interrupted = false;
			bool reloading = true;
			float chargedPercent = 1;
			while (_player.Input.GetButton(RewiredAction.Drag_Item) && stop == false && interrupted == false)
			{
				if (charged == false)
				{
					chargeable.PreSecondary();
					var clip = _player.Character.Animater.GetAnimation(chargeable.SecondaryIdle);
					if(clip != null)
					{
						var startPercentage = _dechargePercent;
						// Time to play the remaining clip fraction at zoom speed, e.g. clip 2s,
						// _dechargePercent 0.4, _zoomSpeed 2 gives 0.4s.
						var chargeDuration = (clip.length * startPercentage) / _zoomSpeed;
						var animRoutine = _player.Character.Animater.Play(chargeable.SecondaryIdle, percentage: startPercentage, speed: _zoomSpeed);
						Coroutine zoomRoutine = null;
						if (zoom)
						{
							zoomRoutine = StartCoroutine(ZoomIn_Sequence(chargeDuration, startPercentage));
							zoom = false;
						}

						// Charging
						float timer = 0;
						while (timer < chargeDuration && interrupted == false)
						{
							timer += Time.deltaTime;
							if (_player.Input.GetButtonUp(RewiredAction.Drag_Item))
							{
								// Interrupted
								interrupted = true;
								// Charge level reached so far. With _dechargePercent 1, a 2s clip
								// and speed 2, the full charge takes 1s, so a release at 0.25s
								// gives 1 - 1 + 0.25 / 1 = 0.25.
								chargedPercent = Mathf.Clamp01(1 - _dechargePercent + timer / (clip.length / _zoomSpeed));
							}
							yield return null;
						}

						if (interrupted)
						{
							BravaNia.SafeStopCoroutine(this, animRoutine);
							BravaNia.SafeStopCoroutine(this, zoomRoutine);
						}
						
						// When the clip is missing, charged stays false and PreSecondary runs
						// again on the next loop pass.
						charged = !interrupted;
					}
				}

				_player.PlayerCamera.MouseLook.DoAimAssist();
				
				// Firing needs the use button, a completed charge and a reloaded item.
				if (_player.Input.GetButton(RewiredAction.Use_Item) && charged && chargeable.Reloaded)
				{
					// Release secondary
					_player.Character.NoNull(true);
					yield return _player.Character.Animater.Play(chargeable.Secondary, chargeable.UseSecondary);
					chargeable.PostSecondary();
					// Reloading continues only if the same item is still held and still validates;
					// a false value ends the loop.
					reloading = _player.Holder.CurrentObject == chargeable && chargeable.ValidateSecondary(null);
					if (reloading)
					{
						_player.Character.Animater.Play(chargeable.Idle);
						yield return _player.Character.Animater.Play(chargeable.ReloadAnimation, () => chargeable.Reload(null));
					}

					used = reloading;
					charged = false;
					_player.Character.NoNull(false);
				}

				if (_player.Input.GetButton(RewiredAction.Drag_Item) == false || reloading == false)
				{
					stop = true;
				}

				yield return null;
			}

			// If the item was switched away, the camera only zooms out and no item cleanup or idle
			// animation runs.
			if (_player.Holder.CurrentObject != chargeable)
			{
				yield return ZoomOut(GetAnimationClipLength(chargeable.SecondaryIdle), chargedPercent);
			}
			else
			{
				// After a shot the camera zooms out; without one, Decharge plays the idle clip
				// backwards from the reached charge level.
				chargeable.PostSecondary();
				// Dezoom
				yield return used ? ZoomOut(GetAnimationClipLength(chargeable.SecondaryIdle), chargedPercent) : 
				StartCoroutine(Decharge(chargeable.SecondaryIdle, chargedPercent, reloading));
				_player.Character.Animater.Play(chargeable.Idle);
			}
			_player.PlayerCamera.MouseLook.ResetAimAssist();
			_isBusy = false;
			_controller.CurrentHandler = null;
		}

		private IEnumerator Decharge(AnimationType type, float percentage, bool canRecharge)
		{
			var clip = _player.Character.Animater.GetAnimation(type);
			if(clip != null)
			{
				var startPercentage = percentage;
				var chargeDuration = (clip.length * startPercentage) / _zoomSpeed;
				var zoomRoutine = StartCoroutine(ZoomOut_Sequence(chargeDuration, startPercentage));
				var animRoutine = _player.Character.Animater.Play(type, percentage: startPercentage, 
					speed: -_zoomSpeed); // Dezoom

				bool interrupted = false;
				float timer = 0;
				while (timer < chargeDuration && interrupted == false)
				{
					timer += Time.deltaTime;
					if (_player.Input.GetButton(RewiredAction.Drag_Item) && canRecharge)
					{
						// Interrupted
						interrupted = true;
						// Stores the charge still missing. Decharging from 0.25 with a 2s clip at
						// speed 2 and interrupting at 0.1s leaves charge 0.15, so 1 - 0.25 + 0.1 /
						// 1 = 0.85.
						_dechargePercent = Mathf.Clamp01(1 - percentage + timer / (clip.length / _zoomSpeed));
					}
					yield return null;
				}

				if (interrupted)
				{
					BravaNia.SafeStopCoroutine(this, zoomRoutine);
					BravaNia.SafeStopCoroutine(this, animRoutine);
				}
			}
		}

		private Coroutine ZoomOut(float duration, float percentage)
		{
			// A missing clip gives duration 0 and a null result, so the caller's yield waits a
			// single frame.
			return duration > 0 ? StartCoroutine(ZoomOut_Sequence(duration * percentage / _zoomSpeed, percentage)) : null;
		}

		private IEnumerator ZoomIn_Sequence(float duration, float percentage)
		{
			// Moves FOV by 20 * percentage degrees over the duration, never below DefaultFOV - 20.
			// For example, percentage 0.5 over 0.5s gives 20 degrees per second.
			float rate = 20 * percentage / duration;
			float targetFov = Cameras.DefaultFOV - 20;
			float timer = 0;
			while(timer < duration)
			{
				timer += Time.deltaTime;
				float fov = Mathf.Max(targetFov, _player.PlayerCamera.Camera.fieldOfView - rate * Time.deltaTime);
				_player.PlayerCamera.SetFieldOfView(fov);
				yield return null;
			}
		}

		private IEnumerator ZoomOut_Sequence(float duration, float percentage)
		{
			float rate = 20 * percentage / duration;
			float targetFov = Cameras.DefaultFOV;
			float timer = 0;
			while (timer < duration)
			{
				timer += Time.deltaTime;
				float fov = Mathf.Min(targetFov, _player.PlayerCamera.Camera.fieldOfView + rate * Time.deltaTime);
				_player.PlayerCamera.SetFieldOfView(fov);
				yield return null;
			}
			// Only a zoom-out that runs to its end resets the stored charge and the field of view;
			// a stopped one leaves both as they were.
			_dechargePercent = 1;
			_player.PlayerCamera.ResetFieldOfView();
		}

		private float GetAnimationClipLength(AnimationType type)
		{
			var clip = _player.Character.Animater.GetAnimation(type);
			return (clip != null) ? clip.length : 0;
		}
		#endregion
	}
}
