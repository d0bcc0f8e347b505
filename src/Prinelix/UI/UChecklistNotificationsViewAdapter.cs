/*
 * Notifications view whose container is a serialized transform adapter set in the Inspector.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class UChecklistNotificationsViewAdapter : NotificationsViewAdapterBase
	{
		[SerializeField]
		private TransformViewAdapter _notificationsContainer;

		public override ITransformViewAdapter NotificationsContainer => _notificationsContainer;
	}
}
