/*
 * Base for notification views: Show activates the notification object before the base show, and
 * Hide deactivates it before the base hide, each touching it only when its active state differs.
 * Subclasses supply the title and message labels and a yieldable Hide_Coroutine for an animated
 * close.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class NotificationViewAdapterBase : ViewAdapterBase
	{
		[SerializeField]
		private GameObject _notificationGameObject;

		public abstract ILabelViewAdapter TitleLabel { get; }
		
		public abstract ILabelViewAdapter MessageLabel { get; }

               public override void Show()
               {
                       if (!_notificationGameObject.activeSelf)
                       {
                               _notificationGameObject.SetActive(true);
                       }

                       base.Show();
               }

               public override void Hide()
               {
                       if (_notificationGameObject.activeSelf)
                       {
                               _notificationGameObject.SetActive(false);
                       }

                       base.Hide();
               }

               public abstract float Hide_Coroutine();
	}
}
