/*
 * Event telling notification presenters to suspend their queues (true) or resume them (false).
 */
namespace Prinelix.UI
{
	using Prinelix.Events;
	
	public class FreezeNotificationsEvent : IEvent
	{
		public readonly bool Freeze;
		
		public FreezeNotificationsEvent(bool freeze)
		{
			Freeze = freeze;
		}
	}
}
