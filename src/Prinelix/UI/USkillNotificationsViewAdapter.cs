/*
 * Notifications view for skill notifications, exposing a serialized container transform adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class USkillNotificationsViewAdapter : NotificationsViewAdapterBase
	{
		[SerializeField]
		private TransformViewAdapter _notificationsContainer;

		public override ITransformViewAdapter NotificationsContainer => _notificationsContainer;
	}
}
