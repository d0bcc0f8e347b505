/*
 * Decorator whose title and message come from its own LocalizedText fields rather than from the
 * wrapped notification. The title starts with a default localization key and the message starts
 * empty. Both are turned into strings each time they are read, so a language change shows up on
 * the next read. Raise publishes it as a localized-notification event.
 */
using Prinelix.Events;
using UnityEngine;

namespace Prinelix.UI
{
	using Prinelix.Language;
	
	public class LocalizedNotification : NotificationDecoratorBase
	{
		[SerializeField]
		private LocalizedText _titleText = new LocalizedText("NOTIFICATION_NEW_NOTIFICATION_TITLE");
		[SerializeField]
		private LocalizedText _messageText = new LocalizedText();

		public LocalizedNotification(NotificationBase decorated) : base(decorated)
		{	
		}

		public LocalizedText TitleText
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

		public LocalizedText MessageText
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
		
		/// <summary>
		/// Overrides the decorator's forwarding, so the wrapped notification's Title and Message
		/// are never used here.
		/// </summary>
		public override string Title
		{
			get
			{
				return TitleText.ToString();
			}
		}

		public override string Message
		{
			get
			{
				return _messageText.ToString();
			}
		}

		public override void Raise()
		{
			EventManager.RaiseEvent(new NewNotificationEvent<LocalizedNotification>(this));
		}
	}
}
