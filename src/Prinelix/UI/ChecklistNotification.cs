/*
 * Notification decorator that carries a set of objectives next to the notification it wraps. It
 * publishes itself as a NewNotificationEvent of its own type, so only presenters typed for
 * checklist notifications receive it.
 */
using System.Collections.Generic;
using Prinelix.Events;
using UnityEngine;

namespace Prinelix.UI
{
	public class ChecklistNotification : NotificationDecoratorBase
	{
		[SerializeField]
		private ObjectiveBase[] _objectives;

		public ChecklistNotification(NotificationBase decorated) : base(decorated)
		{
		}

		public IEnumerable<ObjectiveBase> Objectives
		{
			get
			{
				return _objectives;
			}
		}

		/// <summary>
		/// Replaces the whole array; calling it with no arguments stores an empty array, not null.
		/// </summary>
		public void SetObjectives(params ObjectiveBase[] objectives)
		{
			_objectives = objectives;
		}

		public override void Raise()
		{
			EventManager.RaiseEvent(new NewNotificationEvent<ChecklistNotification>(this));
		}
	}
}
