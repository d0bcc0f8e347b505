/*
 * Base view that exposes a container adapter for notifications.
 */
namespace Prinelix.UI
{
	public abstract class NotificationsViewAdapterBase : ViewAdapterBase
	{
		public abstract ITransformViewAdapter NotificationsContainer { get; }
	}
}
