/*
 * Notification queue presenter bound to checklist notifications, which it shows through a
 * ChecklistController instance.
 */
namespace Prinelix.UI
{
	public class ChecklistNotificationsPresenter : NotificationsPresenterBase<ChecklistNotification, NewNotificationEvent<ChecklistNotification>, ChecklistController>
	{
		public ChecklistNotificationsPresenter()
		{
		}
	}
}
