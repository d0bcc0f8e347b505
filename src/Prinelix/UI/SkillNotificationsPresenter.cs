/*
 * Notification queue presenter bound to skill notifications, shown through a
 * SkillNotificationPresenter instance.
 */
namespace Prinelix.UI
{
	public class SkillNotificationsPresenter : NotificationsPresenterBase<SkillNotification, NewNotificationEvent<SkillNotification>, SkillNotificationPresenter>
	{
		public SkillNotificationsPresenter () 
		{
		}
	}
}
