namespace Prinelix.Events
{
	/// <summary>
	/// Marks a class as an event that <see cref="EventManager"/> can raise.
	/// </summary>
	public interface IEvent
	{
	}
}
