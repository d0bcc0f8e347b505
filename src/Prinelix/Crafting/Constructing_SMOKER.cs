/*
 * Hangs smokable food on a fixed set of attaching positions over the structure's campfire. It
 * subscribes to the fire's start, stop and burn events. While the fire burns, an MEC coroutine
 * smokes every occupied slot each frame, and burned hours are applied to each slot in one step.
 * Attaching food also registers its Cooking with the fire and listens for the food's Detached
 * event to free the slot. Save records the fire's id and each slot's food ReferenceId by index,
 * and Load restores both during deferred loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MEC;
using UnityEngine;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
	public class Constructing_SMOKER : Constructing, IInteractable
	{
		[HeaderAttribute("INTERACTING")]
		[SerializeField]
		private bool _canInteract;

		/// <summary>
		/// A slot is free when its Smokable is null; the list order is the index used in the saved
		/// data.
		/// </summary>
		[SerializeField]
		private List<SmokableAttachingPosition> _attachingPositions;

		private Construction_CAMPFIRE _fire;
		/// <summary>
		/// Handle for the running Smoke_Sequence, kept so that both a fire stop and OnDestroy can
		/// kill it.
		/// </summary>
		private CoroutineHandle _smokingSequence;
		[SerializeField]
		private ParticleSystem _smokeParticle;

		[HideInInspector]
		public BaseActionUnityEvent OnAttach;

		public bool CanInteract
		{
			get { return _canInteract; }
			set { _canInteract = value; }
		}

		#region IInteractable
		string IInteractable.GetInteractionDescription(int playerId, IBase obj)
		{
			if (obj.IsNullOrDestroyed())
			{
				return string.Empty;
			}

			if (!(obj is ISmokable))
			{
				return string.Empty;
			}

			InteractiveObject_FOOD food = obj as InteractiveObject_FOOD;
			if (!food.IsNullOrDestroyed())
			{
				// Spoiled or already smoked food gets no prompt, even when a slot is free.
				if (food.Spoiled || (food.Smoking != null && food.Smoking.IsSmoked))
				{
					return string.Empty;
				}
			}

			return GetAvailableAttachingPosition() != null ? "ITEM_INTERACTION_DESCRIPTION_ATTACH" : string.Empty;
		}
		#endregion

		public override void Place()
		{
			base.Place();

			Construction_CAMPFIRE fire = Structure.GetConstruction<Construction_CAMPFIRE>();
			Initialize(fire);
		}

		private void Initialize(Construction_CAMPFIRE fire)
		{
			_fire = fire;
			_fire.FireStarted += Fire_FireStarted;
			_fire.FireStopped += Fire_FireStopped;
			_fire.FireBurned += Fire_FireBurned;

			// If the fire is already burning at setup, smoking starts at once instead of waiting
			// for FireStarted.
			if (_fire.IsBurning)
			{
				Fire_FireStarted();
			}
		}

		private void OnDestroy()
		{
			Timing.KillCoroutines(_smokingSequence);

			if (_fire)
			{
				_fire.FireStarted -= Fire_FireStarted;
				_fire.FireStopped -= Fire_FireStopped;
				_fire.FireBurned -= Fire_FireBurned;
			}
		}
		public override void Damage(float damage, IBase damager)
		{
			// Only damage from a pickupable whose owner resolves to a player is handled; any other
			// damage is ignored.
			IPickupable interactor = damager as IPickupable;
			if (interactor.IsNullOrDestroyed())
			{
				return;
			}
			IPlayer holder = PlayerUtilities.GetPlayerFromId(interactor.OwnerId);
			if (holder.IsNullOrDestroyed())
			{
				return;
			}

			// Any occupied slot blocks destruction and shows that player a notification instead.
			bool hasAtachedObjects = _attachingPositions.Count(ap => ap.Smokable != null) > 0;
			if (hasAtachedObjects)
			{
				LocalizedNotification lNotification = new LocalizedNotification(new Notification());
				lNotification.Priority = NotificationPriority.Low;
				lNotification.Duration = 4.0f;
				lNotification.PlayerId = holder.Id;
				lNotification.MessageText.SetTerm("CONSTRUCTING_NTF_CANT_DESTROY_WITH_ATTACHED_DESC");
				lNotification.Raise();
			}
			else
			{
				base.Damage(damage, damager);
			}
		}

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			SmokableAttachingPosition attachingPosition = GetAvailableAttachingPosition();
			if(attachingPosition == null)
			{
				return false;
			}

			InteractiveObject_FOOD smokable = obj as InteractiveObject_FOOD;
			// The food must have both Smoking and Cooking, and spoiled or smoked food is refused
			// without dropping it.
			if (smokable != null && smokable.Smoking != null && smokable.Cooking != null)
			{
				if (smokable.Spoiled)
				{
					return false;
				}

				if (smokable.Smoking.IsSmoked)
				{
					return false;
				}

				// The held item is dropped before Attach positions it.
				player.Holder.DropCurrent();
				Attach(smokable, attachingPosition);
				return true;
			}

			return false;
		}

		private void Attach(InteractiveObject_FOOD food, SmokableAttachingPosition attachedPosition)
		{
			Cooking cooking = food.Cooking;
			if(cooking == null)
			{
				return;
			}

			attachedPosition.Smokable = food.Smoking;

			// The food is placed so its anchor sits on the slot transform: the anchor offset is
			// subtracted unrotated, and then the rotations are combined.
			food.transform.position = attachedPosition.AttachingPosition.position - food.AttachingAnchor.GetPosition();
			food.transform.rotation = attachedPosition.AttachingPosition.rotation * food.AttachingAnchor.GetRotation();
			food.Attach(new StaticAttachingAnchor(attachedPosition.AttachingPosition));
			food.Detached += Food_Detached;

			// The fire cooks the food as well and is passed the food's previous owner id.
			_fire.AddCookable(cooking, food.PreviousOwnerId);

			BaseActionUtilities.Populate(ActionEventData, this, null);
			OnAttach?.Invoke(this, ActionEventData);

			// The smoker stays interactable while any slot is free: with 3 slots and 2 filled, 2
			// != 3 gives true, and filling the third gives false.
			CanInteract = _attachingPositions.Count(ap => ap.Smokable != null) != _attachingPositions.Count;
		}

		private void Detach(IAttachable attachable)
		{
			InteractiveObject_FOOD food = attachable as InteractiveObject_FOOD;
			if (food == null)
			{
				return;
			}

			// The slot is found by matching the Smoking reference, so food not hung here is
			// ignored.
			SmokableAttachingPosition attachedPosition = _attachingPositions.FirstOrDefault(ap => ap.Smokable == food.Smoking);
			if(attachedPosition == null)
			{
				return;
			}

			Cooking cooking = attachedPosition.Smokable.Food.Cooking;
			if (cooking != null)
			{
				_fire.RemoveCookable(cooking);
			}

			attachedPosition.Smokable.Food.Detached -= Food_Detached;
			attachedPosition.Smokable = null;

			CanInteract = true;
		}

		private void Food_Detached(IAttachable attachable)
		{
			Detach(attachable);
		}

		private void Fire_FireStarted()
		{
			_smokingSequence = Timing.RunCoroutine(Smoke_Sequence());
			if(_smokeParticle != null)
			{
				_smokeParticle.Play();
			}
		}

		private void Fire_FireStopped()
		{
			Timing.KillCoroutines(_smokingSequence);
			if (_smokeParticle != null)
			{
				_smokeParticle.Stop();
			}
		}

		/// <summary>
		/// Applies a given number of burned hours to every occupied slot in one step, separately
		/// from the per-frame sequence.
		/// </summary>
		private void Fire_FireBurned(float hours)
		{
			for (int i = 0; i < _attachingPositions.Count; i++)
			{
				SmokableAttachingPosition attachingPosition = _attachingPositions[i];
				if(attachingPosition.Smokable == null)
				{
					continue;
				}

				attachingPosition.Smokable.SmokeManual(hours);
			}
		}

		private IEnumerator<float> Smoke_Sequence()
		{
			while (true)
			{
				for (int i = 0; i < _attachingPositions.Count; i++)
				{
					SmokableAttachingPosition attachingPosition = _attachingPositions[i];
					// A slot whose food has been picked up is cleared here.
					if (attachingPosition.Smokable == null || attachingPosition.Smokable.Food.IsPickedUp)
					{
						attachingPosition.Smokable = null;
					}
					else
					{
						attachingPosition.Smokable.Smoke();
					}
				}

				// Yielding 0 resumes the loop on the next frame, so smoking runs every frame while
				// the fire burns.
				yield return 0.0f;
			}
		}

		private SmokableAttachingPosition GetAvailableAttachingPosition()
		{
			return _attachingPositions.FirstOrDefault(ap => ap.Smokable == null);
		}

		#region ISavable

		public override JObject Save()
		{
			JObject data = base.Save();

			JObject attachingPositionsData = new JObject();
			for (int i = 0; i < _attachingPositions.Count; i++)
			{
				SmokableAttachingPosition attachingPosition = _attachingPositions[i];
				// Keys run [0]Smokable, [1]Smokable and so on, with an empty string for a free
				// slot, so the saved data holds one entry per slot.
				attachingPositionsData.AddField($"[{i}]Smokable", (attachingPosition.Smokable != null) ? attachingPosition.Smokable.Food.ReferenceId : string.Empty);
			}

			data.AddField("AttachingPositions", attachingPositionsData);

			data.AddField("Fire", _fire != null ? _fire.ReferenceId : string.Empty);

			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			string fireReferenceId = data.GetField("Fire").GetValue<string>();
			// This is queued before the slot lambda, which calls Attach and so needs _fire.
			LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
				try
				{
					// The fire is searched for only within this structure's transform.
					_fire = ZoneUtilities.FindObject<Construction_CAMPFIRE>(Structure.transform, fireReferenceId);
					if (_fire != null)
					{
						Initialize(_fire);
					}
					else
					{
						Debug.LogError("Constructing_SMOKER::Load:: Error finding fire.");
					}
				}
				catch(Exception e)
				{
					Debug.LogError("Constructing_SMOKER::Load:: Error loading fire:\n" + e.Message);
				}
			});

			JObject attachingPositionsData = data.GetField("AttachingPositions");
			if (attachingPositionsData != null && attachingPositionsData.IsNull() == false)
			{
				LevelLoader.CurrentLoader.DeferredLoading.Add(() => {
					try
					{
						// Child i is matched to slot i by position, and empty ids leave that slot
						// free.
						for (int i = 0; i < attachingPositionsData.Children.Count; i++)
						{
							JObject attachedPositionData = attachingPositionsData.Children[i];
							if (attachedPositionData == null)
							{
								Debug.LogError("Constructing_SMOKER::Load:: Error loading smokable. Attaching position data is null or empty.");
								continue;
							}

							string smokableId = attachedPositionData.GetValue<string>();
							if (!string.IsNullOrEmpty(smokableId))
							{
								InteractiveObject_FOOD food = ZoneUtilities.FindObject<InteractiveObject_FOOD>(LevelLoader.Instance.LoadingZones, smokableId);
								if (food == null)
								{
									Debug.LogError($"Constructing_SMOKER::Load:: Error finding smokable [{smokableId}]");
									continue;
								}

								SmokableAttachingPosition attachedPosition = _attachingPositions[i];
								Attach(food, attachedPosition);
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogError("Constructing_SMOKER::Load:: Error loading smokables:\n" + e);
					}
				});
			}
		}
		#endregion
	}

	/// <summary>
	/// Pairs a slot transform with the Smoking currently hung there.
	/// </summary>
	[Serializable]
	public class SmokableAttachingPosition
	{
		[SerializeField]
		private Transform _attachingPosition;

		public Smoking Smokable;

		public Transform AttachingPosition => _attachingPosition;
	}
}
