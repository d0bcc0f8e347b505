namespace Prinelix.Events
{
	/// <summary>
	/// Raised when the options menu applies changed settings.
	/// </summary>
	public class OptionsAppliedEvent : IEvent
	{
	}
}
