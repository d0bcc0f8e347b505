/*
 * Event payload carrying the player id and the level of a quick access slot unlock, fixed at
 * construction.
 */
using Prinelix.Events;

namespace Prinelix
{
	public class QuickAccessSlotUnlockedEvent : IEvent
	{
		public int PlayerId { get; }

		public int Level { get; }

		public QuickAccessSlotUnlockedEvent(int playerId, int level)
		{
			PlayerId = playerId;
			Level = level;
		}
	}
}
