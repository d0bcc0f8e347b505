namespace Prinelix.Events
{
	/// <summary>
	/// Raised when the active input controller of a player changes.
	/// </summary>
	public class RewiredControllerChangedEvent : IEvent
	{
		public int PlayerId { get; private set; }

		public RewiredControllerChangedEvent(int playerId)
		{
			PlayerId = playerId;
		}
	}
}
