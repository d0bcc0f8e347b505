using System.Collections.Generic;

namespace Prinelix.Events
{
	/// <summary>
	/// Raised when every player has been knocked out; Causes holds each player's death data.
	/// </summary>
	public class GameOverEvent : IEvent
	{
		public List<PlayerDeathEventData> Causes { get; private set; }

		public GameOverEvent(List<PlayerDeathEventData> causes)
		{
			Causes = causes;
		}
	}
}
