using UnityEngine;
using Prinelix.Events;

namespace Prinelix
{
	/// <summary>
	/// Only raises TrackEvents for the serialized track; Play_Instantly is never sent from here.
	/// </summary>
	public class SoundtrackTrigger : MonoBehaviour
	{
		[SerializeField] private TrackType _trackType;

		public void Play()					=>	EventManager.RaiseEvent<TrackEvent>(new TrackEvent(_trackType, TrackEventType.Play));
		public void Stop()					=>	EventManager.RaiseEvent<TrackEvent>(new TrackEvent(_trackType, TrackEventType.Stop));
	}
}
