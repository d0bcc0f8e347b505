/*
 * Notifications view for general notifications, exposing a serialized container transform adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class UGeneralNotificationsViewAdapter : NotificationsViewAdapterBase
	{
		[SerializeField]
		private TransformViewAdapter _notificationsContainer;

		public override ITransformViewAdapter NotificationsContainer => _notificationsContainer;
	}
}
