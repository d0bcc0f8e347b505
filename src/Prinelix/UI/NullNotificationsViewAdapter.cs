/*
 * Null object for notifications views: reading NotificationsContainer logs an error and returns
 * the shared null transform adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullNotificationsViewAdapter : NotificationsViewAdapterBase
	{
		private static NullNotificationsViewAdapter _Instance = new NullNotificationsViewAdapter();

		public static NullNotificationsViewAdapter Instance => _Instance;

		public override ITransformViewAdapter NotificationsContainer
		{
			get
			{
				Debug.LogError($"{nameof(NullNotificationsViewAdapter)}::NotificationsContainer:: Not implemented.");
				return NullObject<NullTransformViewAdapter>.Instance;
			}
		}
	}
}
