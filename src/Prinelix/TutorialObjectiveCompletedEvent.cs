/*
 * Event sent through EventManager that carries one read-only integer Id, fixed at construction.
 */
using Prinelix.Events;

namespace Prinelix
{
	public class TutorialObjectiveCompletedEvent : IEvent
	{
		public readonly int Id;
		
		public TutorialObjectiveCompletedEvent(int id)
		{
			Id = id;
		}
	}
}
