/*
 * Concrete notification that stores its own priority, duration, texts, target player, suspension
 * flag and disposed flag; decorators wrap it and forward to these. Title falls back to a fixed
 * default when the stored title is blank. Finish notifies the Finished listeners once and then
 * clears them.
 */
using System;
using Prinelix.Events;
using UnityEngine;

namespace Prinelix.UI
{
	public class Notification : NotificationBase
	{
		private const string DEFAULT_TITLE_TEXT = "New Notification!";

		[SerializeField]
		private bool _surviveSuspension;
		[SerializeField]
		private NotificationPriority _priority = NotificationPriority.Normal;
		/// <summary>
		/// Duration is -1 unless set explicitly.
		/// </summary>
		[SerializeField]
		private float _duration = -1;
		[SerializeField]
		private string _titleText = string.Empty;
		[SerializeField]
		private string _messageText = string.Empty;

		public Notification()
		{
		}

		public override NotificationPriority Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				_priority = value;
			}
		}

		public override float Duration
		{
			get
			{
				return _duration;
			}
			set
			{
				_duration = value;
			}
		}

		public string TitleText
		{
			get
			{
				return _titleText;
			}
			set
			{
				_titleText = value;
			}
		}

		public string MessageText
		{
			get
			{
				return _messageText;
			}
			set
			{
				_messageText = value;
			}
		}

		public override int PlayerId { get; set; }

		public override string Title
		{
			get
			{
				// Null, empty or whitespace-only titles all count as blank; for example "  "
				// yields the default title text.
				return !string.IsNullOrWhiteSpace(_titleText) ? TitleText : DEFAULT_TITLE_TEXT;
			}
		}

		public override string Message
		{
			get
			{
				return MessageText;
			}
		}
		
		public override bool SurviveSuspension
		{
			get
			{
				return _surviveSuspension;
			}
			set
			{
				_surviveSuspension = value;
			}
		}
		
		public override bool Disposed { get; set; }
		
		public override event Action<NotificationBase> Finished;
		
		/// <summary>
		/// Publishes a NewNotificationEvent&lt;Notification&gt;, which reaches only presenters
		/// typed to the bare Notification class; wrapped uses publish through their decorator's
		/// Raise instead.
		/// </summary>
		public override void Raise()
		{
			EventManager.RaiseEvent(new NewNotificationEvent<Notification>(this));
		}
		
		/// <summary>
		/// Clearing the event after invoking it means a second Finish notifies nobody and drops the
		/// handler references.
		/// </summary>
		public override void Finish()
		{
			Finished?.Invoke(this);
			Finished = null;
		}
	}
}
