/*
 * Decorator whose Raise publishes a skill-specific event, so only skill-notification presenters
 * receive it.
 */
using Prinelix.Events;

namespace Prinelix.UI
{
	public class SkillNotification : NotificationDecoratorBase
	{
		public SkillNotification(NotificationBase notification) : base(notification)
		{
		}

		public override void Raise()
		{
			EventManager.RaiseEvent(new NewNotificationEvent<SkillNotification>(this));
		}
	}
}
