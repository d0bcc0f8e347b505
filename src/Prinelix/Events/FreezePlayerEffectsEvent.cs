namespace Prinelix.Events
{
	/// <summary>
	/// Raised to freeze or release the players' status effects.
	/// </summary>
	public class FreezePlayerEffectsEvent : IEvent
	{
		public bool Frozen { get; private set; }

		public FreezePlayerEffectsEvent(bool frozen)
		{
			Frozen = frozen;
		}
	}
}
