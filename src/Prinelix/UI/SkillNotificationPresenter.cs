/*
 * Skill notification presenter; uses the base show and hide flow unchanged.
 */
namespace Prinelix.UI
{
	public class SkillNotificationPresenter : NotificationPresenterBase<SkillNotification, USkillNotificationViewAdapter>
	{
		
	}
}
