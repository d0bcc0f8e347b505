/*
 * Track commands Play, Play_Instantly and Stop, with Play as the default value 0.
 */
namespace Prinelix
{
	public enum TrackEventType
	{
		Play,
		Play_Instantly,
		Stop,
	}
}
