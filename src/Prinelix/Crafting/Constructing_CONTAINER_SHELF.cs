/*
 * Holds up to three attachable items on fixed slot anchors. Attaching checks the type mask, fills
 * the first empty slot in order, places the item using the shelf's, the slot's and the item's own
 * anchor transforms, and subscribes to the item's Detached event. A per-frame coroutine then keeps
 * each occupied slot's item at its slot until all three slots are empty. Detaching starts from the
 * item, whose event clears whichever slot held it. Save writes the reference id of each occupied
 * slot, and Load queues deferred lookups that attach the found items again.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using MEC;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
	public class Constructing_CONTAINER_SHELF : Constructing, IInteractable, IAttachingAnchor, IBase
    {
		/// <summary>
		/// Backs CanInteract; Detach sets it back to true.
		/// </summary>
		[SerializeField] 
		private bool _canInteract = default;

		[Header("ATTACHING")]
		[SerializeField] private StaticAttachingAnchor _attachingPosition = default;

		[SerializeField] 
		private StaticAttachingAnchor _attachingPosition2 = default;

		[SerializeField] 
		private StaticAttachingAnchor _attachingPosition3= default;

		/// <summary>
		/// Allowed crafting types; null or empty allows any type.
		/// </summary>
		[SerializeField] 
		private List<CraftingType> _attachingMask = default;

		/// <summary>
		/// When unset, the shelf reports itself as kinematic.
		/// </summary>
		[SerializeField] 
		private Rigidbody _anchorRigidbody = default;

		private IAttachable _attached = default;

		private IAttachable _attached2 = default;

		private IAttachable _attached3 = default;

		/// <summary>
		/// Handle of the follow coroutine, kept so it starts only once and is killed when the shelf
		/// is emptied or destroyed.
		/// </summary>
		private CoroutineHandle _followSequence = default;


		#region Interactions
		public bool CanInteract
		{
			get { return _canInteract; }
			set { _canInteract = value; }
		}

		string IInteractable.GetInteractionDescription(int playerId, IBase obj)
		{
			if (BravaNia.IsNullOrDestroyed(obj))
			{
				return string.Empty;
			}

			// Gives a prompt only when at least one slot is empty and the held object passes
			// CanAttach.
			if ((_attached == null) || (_attached2 == null) || (_attached3 == null))
			{
				IAttachable attachable = obj as IAttachable;
				if (CanAttach(attachable))
				{
					return "ITEM_INTERACTION_DESCRIPTION_ATTACH";
				}
			}

			return string.Empty;
		}
		#endregion

		#region Attaching
		Vector3 IAttachingAnchor.GetPosition()
		{
			// As an anchor itself, the shelf exposes only its first slot, moved into world space
			// by its own rotation and position.
			return this.transform.position + (this.transform.rotation * this._attachingPosition.GetPosition());
		}

		Quaternion IAttachingAnchor.GetRotation()
		{
			return this.transform.rotation * this._attachingPosition.GetRotation();
		}

		bool IAttachingAnchor.IsKinematic()
		{
			return this._anchorRigidbody == null || this._anchorRigidbody.isKinematic;
		}

		public IAttachingAnchor AttachingPosition
		{
			get
			{
				return this._attachingPosition;
			}
		}

		public IAttachingAnchor AttachingPosition2
		{
			get
			{
				return this._attachingPosition2;
			}
		}

		public IAttachingAnchor AttachingPosition3
		{
			get
			{
				return this._attachingPosition3;
			}
		}

		public IAttachable Attached
		{
			get
			{
				return this._attached;
			}
		}

		public IAttachable Attached2
		{
			get
			{
				return this._attached2;
			}
		}

		public IAttachable Attached3
		{
			get
			{
				return this._attached3;
			}
		}
		#endregion

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			// The player's DropCurrent is passed as the callback, so the held item is released
			// only when attaching succeeds.
			return Attach(obj, player.Holder.DropCurrent);
		}

		public bool Attach(IBase obj, Action onAttached = null)
        {
			// If all slots are taken, it can't attach something.
			// The only way to detach it is from the attached item.
			bool alreadyAttached = !BravaNia.IsNullOrDestroyed(this._attached) && !BravaNia.IsNullOrDestroyed(this._attached2) && !BravaNia.IsNullOrDestroyed(this._attached3);
			if(alreadyAttached)
            {
				return false;
            }

			// Check if it's attachable.
			IAttachable attachable = obj as IAttachable;
			if (this.CanAttach(attachable))
			{
				// The callback runs before placement, so the item leaves the player's hand before
				// it is positioned and stored.
				onAttached?.Invoke();

				this.Attach(attachable);

				return true;
			}

			return false;
        }

		private void Attach(IAttachable attachable)
        {
			// Callers must leave a slot free. The anchor and the slot below are both chosen by the
			// same first-empty order, so an item placed at the second slot's anchor is also stored
			// in the second slot.
			IAttachingAnchor _attachingAnchor = null;

			if (BravaNia.IsNullOrDestroyed(this._attached))
			{
				_attachingAnchor = this._attachingPosition;
			}
			else if (BravaNia.IsNullOrDestroyed(this._attached2))
			{
				_attachingAnchor = this._attachingPosition2;
			}
			else if (BravaNia.IsNullOrDestroyed(this._attached3))
			{
				_attachingAnchor = this._attachingPosition3;
			}

			// Rotation is the shelf rotation times the slot rotation times the item's own anchor
			// rotation; the position adds the slot offset, rotated by the shelf, and the item's
			// anchor offset, rotated by the item's new rotation.
			attachable.transform.rotation = this.transform.rotation * (_attachingAnchor.GetRotation() * attachable.AttachingAnchor.GetRotation());
			Vector3 localPlacement = this.transform.rotation * _attachingAnchor.GetPosition();
			Vector3 localPosition = attachable.transform.rotation * attachable.AttachingAnchor.GetPosition();
			attachable.transform.position = this.transform.position + localPlacement + localPosition;

			attachable.Attach(this);
			// The shelf learns of detachment through this event; Detach removes the subscription.
			attachable.Detached += Attachable_Detached;

			// Attaching makes the shelf undamageable; Detach makes it damageable again.
			this.IsDamageable = false;

			if (BravaNia.IsNullOrDestroyed(this._attached))
			{
				this._attached = attachable;
			}
			else if (BravaNia.IsNullOrDestroyed(this._attached2))
			{
				this._attached2 = attachable;
			}
			else if (BravaNia.IsNullOrDestroyed(this._attached3))
			{
				this._attached3 = attachable;
			}

			// Only one follow coroutine runs, however many items are attached.
			if (!this._followSequence.IsRunning)
			{
				if (!BravaNia.IsNullOrDestroyed(this._attached) ||
					!BravaNia.IsNullOrDestroyed(this._attached2) ||
					!BravaNia.IsNullOrDestroyed(this._attached3))
				{
					this._followSequence = Timing.RunCoroutine(this.Follow_Sequence());
				}
			}
		}

		private void Detach(IAttachable attachable)
		{
			// A destroyed item skips the slot clearing but still goes through the empty-shelf
			// check below.
			if (!BravaNia.IsNullOrDestroyed(attachable))
			{
				attachable.Detached -= Attachable_Detached;

				// Each slot is compared, so the item is cleared from whichever slot held it.
				if (this._attached == attachable)
				{ 
					this._attached = null;
				}
				if (this._attached2 == attachable)
				{
					this._attached2 = null;
				}
				if (this._attached3 == attachable)
				{
					this._attached3 = null;
				}

				this.IsDamageable = true;
				this.CanInteract = true;
			}

			// The follow coroutine stops only once all three slots are empty.
			if (BravaNia.IsNullOrDestroyed(this._attached) &&
				BravaNia.IsNullOrDestroyed(this._attached2) &&
				BravaNia.IsNullOrDestroyed(this._attached3))
			{
				Timing.KillCoroutines(this._followSequence);
			}
		}

		private void Attachable_Detached(IAttachable attachable)
		{
			this.Detach(attachable);
		}

		private bool CanAttach(IAttachable attachable)
		{
			// Worked example: with an empty mask, any attachable whose CanAttach is true passes;
			// with a mask, its crafting type must also be listed.
			return !BravaNia.IsNullOrDestroyed(attachable) 
				&& attachable.CanAttach 
				&& (this._attachingMask == null || this._attachingMask.Count == 0 || this._attachingMask.Contains(attachable.CraftingType));
		}

		#region Events
		private IEnumerator<float> Follow_Sequence()
		{
			// Runs once per frame, moving each occupied item to its slot and setting its rotation
			// to the shelf rotation times the slot rotation; the loop ends by itself when every
			// slot is empty.
			while (!BravaNia.IsNullOrDestroyed(this._attached) ||
				!BravaNia.IsNullOrDestroyed(this._attached2) ||
				!BravaNia.IsNullOrDestroyed(this._attached3))
			{
				if (!BravaNia.IsNullOrDestroyed(this._attached))
				{
					this._attached.transform.position = this.transform.position + (this._attached.transform.rotation * this._attachingPosition.GetPosition());
					this._attached.transform.rotation = this.transform.rotation * this._attachingPosition.GetRotation();
				}
				if (!BravaNia.IsNullOrDestroyed(this._attached2))
				{
					this._attached2.transform.position = this.transform.position + (this._attached2.transform.rotation * this._attachingPosition2.GetPosition());
					this._attached2.transform.rotation = this.transform.rotation * this._attachingPosition2.GetRotation();
				}
				if (!BravaNia.IsNullOrDestroyed(this._attached3))
				{
					this._attached3.transform.position = this.transform.position + (this._attached3.transform.rotation * this._attachingPosition3.GetPosition());
					this._attached3.transform.rotation = this.transform.rotation * this._attachingPosition3.GetRotation();
				}
				yield return 0f;
			}
		}

		public override void CheckStructure()
		{
			// The structure check runs only when the shelf is snapped to a connector.
			if(!BravaNia.IsNullOrDestroyed(SnappedConnector))
            {
				base.CheckStructure();
            }
		}

		private void OnDestroy()
		{
			Timing.KillCoroutines(this._followSequence);
		}
		#endregion

		public override JObject Save()
		{
			JObject data = base.Save();

			// Only occupied slots are written, so a missing field means an empty slot.
			if (!BravaNia.IsNullOrDestroyed(_attached))
			{
				data.AddField("Attached", _attached.ReferenceId);
			}

			if (!BravaNia.IsNullOrDestroyed(_attached2))
			{
				data.AddField("Attached2", _attached2.ReferenceId);
			}

			if (!BravaNia.IsNullOrDestroyed(_attached3))
			{
				data.AddField("Attached3", _attached3.ReferenceId);
			}

			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			// Each field is the reference id stored by Save, or null when that slot was empty.
			JObject attachedData = data.GetField("Attached");
			JObject attached2Data = data.GetField("Attached2");
			JObject attached3Data = data.GetField("Attached3");


			if (attachedData != null)
			{
				// Each lookup runs later from the loader's deferred list and searches the loading
				// zones. An id that is not found, or not attachable, is skipped. A found item
				// takes the first slot that is empty at that time, which follows the order the
				// lookups run rather than its saved field.
				LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
				{
					string refID = attachedData.GetValue<string>();
					InteractiveObject interactiveObject = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, refID);

					if (interactiveObject != null)
					{
						IAttachable attachable = interactiveObject as IAttachable;
						if (attachable != null)
						{
							this.Attach(attachable);
						}
					}
				});
			}	
			
			if (attached2Data != null)
			{
				// The same deferred lookup as for the first slot.
				LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
				{
					string refID = attached2Data.GetValue<string>();
					InteractiveObject interactiveObject = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, refID);

					if (interactiveObject != null)
					{
						IAttachable attachable = interactiveObject as IAttachable;
						if (attachable != null)
						{
							this.Attach(attachable);
						}
					}
				});
			}

			if (attached3Data != null)
			{
				// The same deferred lookup as for the first slot.
				LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
				{
					string refID = attached3Data.GetValue<string>();
					InteractiveObject interactiveObject = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, refID);

					if (interactiveObject != null)
					{
						IAttachable attachable = interactiveObject as IAttachable;
						if (attachable != null)
						{
							this.Attach(attachable);
						}
					}
				});
			}
		}
    }
}
