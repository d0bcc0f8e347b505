/*
 * Notifications view for day notifications, exposing a serialized container transform adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class UDayNotificationsViewAdapter : NotificationsViewAdapterBase
	{
		[SerializeField]
		private TransformViewAdapter _notificationsContainer;

		public override ITransformViewAdapter NotificationsContainer => _notificationsContainer;
	}
}
