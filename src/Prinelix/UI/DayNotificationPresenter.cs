/*
 * Day notification presenter; uses the base show and hide flow unchanged.
 */
namespace Prinelix.UI
{
	public class DayNotificationPresenter : NotificationPresenterBase<DayNotification, UDayNotificationViewAdapter>
	{

	}
}
