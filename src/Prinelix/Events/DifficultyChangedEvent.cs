namespace Prinelix.Events
{
	/// <summary>
	/// Raised when the custom difficulty settings change.
	/// </summary>
	public class DifficultyChangedEvent : IEvent
	{
	}
}
