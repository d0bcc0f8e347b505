/*
 * Presents a checklist notification: after the base copies title and message, the title falls back
 * to a default when the notification's title is null or empty, and the view creates one checklist
 * element per objective, in enumeration order.
 */
using System.Collections.Generic;

namespace Prinelix.UI
{
	public class ChecklistController : NotificationPresenterBase<ChecklistNotification, ChecklistView>
	{
		private readonly string CHECKLIST_TITLE_DEFAULT = "New Objectives!";

		public override void Initialize(ChecklistNotification notification)
		{
			base.Initialize(notification);

			View.TitleLabel.Text = string.IsNullOrEmpty(notification.Title) ? CHECKLIST_TITLE_DEFAULT : notification.Title;

			CreateChecklistElements(notification.Objectives);
		}

		private void CreateChecklistElements(IEnumerable<ObjectiveBase> objectives)
		{
			foreach (var o in objectives)
			{
				var element = View.CreateChecklistElement();
				element.Initialize(o);
			}
		}
	}
}
