/*
 * Holds one attachable item at a fixed offset on a placed construction and checks the item against
 * a crafting-type mask. A player interaction calls the public Attach, which checks that the hook
 * is empty and that CanAttach passes, runs the caller's callback, and then hands off to the
 * private Attach. The private Attach snaps the item into place and subscribes to its Detached
 * event. While an item hangs here the hook is neither damageable nor interactable, and the item's
 * Detached event restores both. Save stores the item's ReferenceId, and Load reattaches it during
 * deferred loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prinelix.Serialization.Json;
using Sirenix.OdinInspector;
using Prinelix.Utilities;

namespace Prinelix.Crafting
{
	public class Constructing_HOOK : Constructing, IInteractable, IAttachingAnchor
	{
		[SerializeField]
		private bool _canInteract;

		[HeaderAttribute("ATTACHING")]
		[SerializeField]
		private InteractiveObject _anchorParent;

		[SerializeField]
		private StaticAttachingAnchor _attachingPosition;

		[SerializeField]
		private List<CraftingType> _attachingMask;

		/// <summary>
		/// The single attached item, where null means the hook is free; only the private Attach
		/// sets it and only Detach clears it.
		/// </summary>
		private IAttachable _attached;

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

			// With nothing attached and an unsuitable object, control falls through the next check
			// and returns the empty string.
			if (_attached == null)
			{
				IAttachable attachable = obj as IAttachable;
				if (CanAttach(attachable))
				{
					return "ITEM_INTERACTION_DESCRIPTION_ATTACH";
				}
			}

			if (_attached != null)
			{
				return "ITEM_INTERACTION_DESCRIPTION_DETACH";
			}

			return string.Empty;
		}
		#endregion

		#region IAttachingAnchor
		Vector3 IAttachingAnchor.GetPosition()
		{
			// The anchor's local offset is rotated by the hook's rotation and added to the hook's
			// world position.
			return transform.position + transform.rotation * _attachingPosition.GetPosition();
		}

		Quaternion IAttachingAnchor.GetRotation()
		{
			return transform.rotation * _attachingPosition.GetRotation();
		}

		bool IAttachingAnchor.IsKinematic()
		{
			// With no parent object assigned, the anchor counts as kinematic.
			return _anchorParent == null || _anchorParent.IsKinematic;
		}
		#endregion

		public IAttachingAnchor AttachingPosition => _attachingPosition;

		public IAttachable Attached => _attached;

		public bool Interact(IPlayer player)
		{
			return false;
		}

		public bool InteractWithObject(IPlayer player, IBase obj)
		{
			if (player.Movement.CheckVehicle())
			{
				return false;
			}

			// DropCurrent is passed as the callback, so the player's held item is dropped only
			// when the attach goes ahead.
			return Attach(obj, player.Holder.DropCurrent);
		}

		public bool Attach(IBase obj, Action onAttached = null)
		{
			if (!_attached.IsNullOrDestroyed())
			{
				return false;
			}

			IAttachable attachable = obj as IAttachable;
			if (CanAttach(attachable))
			{
				// The callback runs before positioning, so whatever it does to the object happens
				// before the hook moves it.
				if (onAttached != null)
				{
					onAttached();
				}

				Attach(attachable);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Skips the vacancy check and CanAttach; Load calls this overload directly to restore a
		/// saved attachment.
		/// </summary>
		private void Attach(IAttachable attachable)
		{
			_attached = attachable;
			// Example: with hook rotation R, anchor rotation A and item anchor rotation B, the
			// item ends at R*A*B. The position below then adds the hook's rotated offset and the
			// item's own anchor offset, rotated by that new rotation, so the rotation must be set
			// first.
			_attached.transform.rotation = transform.rotation * (_attachingPosition.GetRotation() * _attached.AttachingAnchor.GetRotation());
			Vector3 position = transform.rotation * _attachingPosition.GetPosition();
			Vector3 attachedPosition = _attached.transform.rotation * _attached.AttachingAnchor.GetPosition();
			_attached.transform.position = transform.position + position + attachedPosition;
			_attached.Attach(this);
			_attached.Detached += Attachable_Detached;

			IsDamageable = false;
			CanInteract = false;
		}

		private void Detach()
		{
			if (!_attached.IsNullOrDestroyed())
			{
				_attached.Detached -= Attachable_Detached;
				_attached = null;

				IsDamageable = true;
				CanInteract = true;
			}
		}

		private void Attachable_Detached(IAttachable attachable)
		{
			Detach();
		}

		public override void CheckStructure()
		{
		}

		private bool CanAttach(IAttachable attachable)
		{
			// A null or empty mask accepts every crafting type, while containers are always
			// refused.
			return !attachable.IsNullOrDestroyed()
				&& attachable.CanAttach
				&& attachable.CraftingType.InteractiveType != InteractiveType.CONTAINER
				&& (_attachingMask == null || _attachingMask.Count == 0 || _attachingMask.Contains(attachable.CraftingType));
		}

		#region ISavable
		public override JObject Save()
		{
			JObject data = base.Save();

			if (!_attached.IsNullOrDestroyed())
			{
				data.AddField("Attached", _attached.ReferenceId);
			}

			return data;
		}

		public override void Load(JObject data)
		{
			base.Load(data);

			JObject attachedData = data.GetField("Attached");
			if (attachedData != null)
			{
				LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
				{
					string attachedId = attachedData.GetValue<string>();
					InteractiveObject attached = ZoneUtilities.FindObject<InteractiveObject>(LevelLoader.Instance.LoadingZones, attachedId);
					if (attached != null)
					{
						IAttachable attachable = attached as IAttachable;
						if (attachable != null)
						{
							Attach(attachable);
						}
					}
				});
			}
		}
		#endregion
	}
}
