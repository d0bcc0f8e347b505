/*
 * Decorator whose Raise publishes a day-specific event instead of forwarding to the wrapped
 * notification, so only day-notification presenters receive it.
 */
using Prinelix.Events;

namespace Prinelix.UI
{
	public class DayNotification : NotificationDecoratorBase
	{
		public DayNotification(NotificationBase notification) : base(notification)
		{
		}
		
		public override void Raise()
		{
			EventManager.RaiseEvent(new NewNotificationEvent<DayNotification>(this));
		}
	}
}
