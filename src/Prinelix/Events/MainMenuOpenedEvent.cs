namespace Prinelix.Events
{
	/// <summary>
	/// Raised when a player opens or closes the main (pause) menu.
	/// </summary>
	public class MainMenuOpenedEvent : IEvent
	{
		public int PlayerId { get; private set; }
		public bool Opened { get; private set; }

		public MainMenuOpenedEvent(int playerId, bool opened)
		{
			PlayerId = playerId;
			Opened = opened;
		}
	}
}
