/*
 * Immutable event that pairs a track with the action to take on it, both fixed in the constructor.
 */
using Prinelix.Events;

namespace Prinelix
{
	public class TrackEvent : IEvent
	{
		public TrackType TrackType => _trackType;
		public TrackEventType EventType => _eventType;

		readonly TrackType _trackType;
		readonly TrackEventType _eventType;

		public TrackEvent(TrackType trackType, TrackEventType eventType)
		{
			_trackType = trackType;
			_eventType = eventType;
		}
	}
}
