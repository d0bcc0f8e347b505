/*
 * Generic event that wraps one notification. The type argument, not the instance, decides which
 * presenters' listeners receive it.
 */
using Prinelix.Events;

namespace Prinelix.UI
{
	public class NewNotificationEvent<TNotification> : IEvent where TNotification : NotificationBase
	{
		private readonly TNotification _notification;

		public NewNotificationEvent(TNotification notification)
		{
			_notification = notification;
		}

		public TNotification Notification
		{
			get
			{
				return _notification;
			}
		}
	}
}
