/*
 * Null object for notification views: each label access logs an error and returns the shared null
 * label adapter, and Hide_Coroutine returns 0 without any close animation.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullNotificationViewAdapter : NotificationViewAdapterBase
	{
		private static NullNotificationViewAdapter _Instance = new NullNotificationViewAdapter();

		public static NullNotificationViewAdapter Instance => _Instance;

		public override ILabelViewAdapter TitleLabel
		{
			get
			{
				Debug.LogError($"{nameof(NullNotificationViewAdapter)}::TitleLabel:: Not implemented!");
				return NullViewAdapter<NullLabelViewAdapter>.Instance;
			}
		}

		public override ILabelViewAdapter MessageLabel
		{
			get
			{
				Debug.LogError($"{nameof(NullNotificationViewAdapter)}::MessageLabel:: Not implemented!");
				return NullViewAdapter<NullLabelViewAdapter>.Instance;
			}
		}

		public override float Hide_Coroutine()
		{
			return 0f;
		}
	}
}
