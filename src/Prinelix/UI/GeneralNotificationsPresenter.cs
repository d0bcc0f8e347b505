/*
 * Notification queue presenter bound to localized notifications, shown through a
 * GeneralNotificationPresenter instance.
 */
namespace Prinelix.UI
{
	public class GeneralNotificationsPresenter : NotificationsPresenterBase<LocalizedNotification, NewNotificationEvent<LocalizedNotification>, GeneralNotificationPresenter>
	{
		public GeneralNotificationsPresenter ()
		{
		}
	}
}
