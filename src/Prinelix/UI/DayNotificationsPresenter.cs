/*
 * Queue presenter for day notifications that can also build and raise one itself.
 */
namespace Prinelix.UI
{
	public class DayNotificationsPresenter : NotificationsPresenterBase<DayNotification, NewNotificationEvent<DayNotification>, DayNotificationPresenter>
	{
		public DayNotificationsPresenter()
		{
		}

		/// <summary>
		/// The message is the day count as text, so 3 gives "3". Immediate priority disposes
		/// whatever is showing, and the default PlayerId 0 passes only presenters with no player or
		/// player id 0.
		/// </summary>
		public void NewDayNotification(int days)
		{
			var notification = new DayNotification(new Notification()
			{
				Priority = NotificationPriority.Immediate,
				Duration = 8,
				MessageText = days.ToString(),
			});
			notification.Raise();
		}
	}
}
