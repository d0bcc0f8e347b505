/*
 * Holds the event payload for base actions. BaseActionEventData stores the owner's and the other
 * object's positions, the other object's type and owner id, and a value. BaseActionUnityEvent
 * passes it along with the acting IBase, and Populate fills it from an owner and an optional other
 * object.
 */
using System;
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix {
	public class BaseActionEventData : IBaseActionEventData {
		public Vector3 Position { get; set; } = Vector3.zero;
		public Vector3 OtherPosition { get; set; } = Vector3.zero;
		public CraftingType OtherType { get; set; } = CraftingType.Empty;
		public int OtherOwnerID { get; set; } = -1;
		public BaseActionEventData() { }

		public float Value { get; set; }

		/// <summary>
		/// Shared instance whose defaults Populate copies when there is no live other object.
		/// </summary>
		public static BaseActionEventData Empty { get; } = new BaseActionEventData();
	}

	[Serializable] public class BaseActionUnityEvent : UnityEvent<IBase, IBaseActionEventData> {}

	public static class BaseActionUtilities {
		public static void Populate(this BaseActionEventData data, IBase owner, IBase other = null) {
			data.Position = owner.transform.position;
			data.Value = 0;

			InteractiveObject interactiveObject = other as InteractiveObject;
			// OtherOwnerID is written only for a live InteractiveObject; for any other input it
			// keeps its current value, while position and type fall back to the defaults of Empty.
			if(!interactiveObject.IsNullOrDestroyed()) {
				data.OtherOwnerID = interactiveObject.OwnerId;
			}
			if(!other.IsNullOrDestroyed()) {
				data.OtherPosition = other.transform.position;
				data.OtherType = other.CraftingType;
			}
			else {
				data.OtherPosition = BaseActionEventData.Empty.OtherPosition;
				data.OtherType = BaseActionEventData.Empty.OtherType;
			}
		}
	}
}
