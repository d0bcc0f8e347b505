namespace Prinelix.Events
{
	/// <summary>
	/// Raised when loading moves to another step; Term is the localization term that describes it.
	/// </summary>
	public class LoadingProgressChangedEvent : IEvent
	{
		public string Term { get; private set; }

		public LoadingProgressChangedEvent(string term)
		{
			Term = term;
		}
	}
}
