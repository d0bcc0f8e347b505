/*
 * Base for notifications that wrap another. Every property forwards reads and writes to the
 * wrapped notification, so priority, player id and Disposed live in the innermost one. Raise
 * forwards unless a subclass overrides it to publish under its own event type. Finish finishes the
 * wrapped notification first, then fires this wrapper's own Finished listeners once.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class NotificationDecoratorBase : NotificationBase
	{
		/// <summary>
		/// Serialized so the wrapped notification can be set in the Inspector; the constructor sets
		/// the same field from code.
		/// </summary>
		[SerializeField]
		[LabelText("Decorated Notification")]
		private NotificationBase _notification;

		/// <summary>
		/// Separate from the wrapped notification's event: listeners here receive the decorator,
		/// while the inner event's listeners receive the inner notification.
		/// </summary>
		public override event Action<NotificationBase> Finished;

		protected NotificationDecoratorBase(NotificationBase notification)
		{
			_notification = notification;
		}

		public override NotificationPriority Priority
		{
			get
			{
				return _notification.Priority;
			}
			set
			{
				_notification.Priority = value;
			}
		}

		public override float Duration
		{
			get
			{
				return _notification.Duration;
			}
			set
			{
				_notification.Duration = value;
			}
		}

		public override int PlayerId
		{
			get
			{
				return _notification.PlayerId;
			}
			set
			{
				_notification.PlayerId = value;
			}
		}

		public override string Title
		{
			get
			{
				return _notification.Title;
			}
		}

		public override string Message
		{
			get
			{
				return _notification.Message;
			}
		}

		public override bool SurviveSuspension
		{
			get
			{
				return _notification.SurviveSuspension;
			}
			set
			{
				_notification.SurviveSuspension = value;
			}
		}

		/// <summary>
		/// Disposing a decorator therefore marks the wrapped notification, and every other wrapper
		/// around it, as disposed.
		/// </summary>
		public override bool Disposed
		{
			get
			{
				return _notification.Disposed;
			}
			set
			{
				_notification.Disposed = value;
			}
		}

		public override void Raise()
		{
			_notification.Raise();
		}

		public override void Finish()
		{
			_notification.Finish();
			Finished?.Invoke(this);
			Finished = null;
		}
		
	}
}
