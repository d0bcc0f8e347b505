/*
 * Presenter for any notification and view type, using the base flow unchanged.
 */
namespace Prinelix.UI
{
	public class GeneralNotificationPresenter : NotificationPresenterBase<NotificationBase, NotificationViewAdapterBase>
	{

	}
}
