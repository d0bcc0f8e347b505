namespace Prinelix.Events
{
	/// <summary>
	/// Raised when a player's dialogue box opens or closes.
	/// </summary>
	public class DialogueOpenedEvent : IEvent
	{
		public int PlayerId { get; private set; }
		public bool Opened { get; private set; }

		public DialogueOpenedEvent(int playerId, bool opened)
		{
			PlayerId = playerId;
			Opened = opened;
		}
	}
}
