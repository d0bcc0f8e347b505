/*
 * Listening side of IMissionEventBroadcaster. Each of the six handler methods matches one
 * broadcaster event's signature, so it can be subscribed directly, and each pairs with a
 * UnityEvent property that has the same event name. Started and Completed use
 * MissionDetailsUnityEvent and take the details provider; the other four handlers take no
 * arguments.
 */
using UnityEngine.Events;

namespace Prinelix
{
    public interface IMissionEventListener
    {
        MissionDetailsUnityEvent MissionStarted { get; }
        MissionDetailsUnityEvent MissionCompleted { get; }
        UnityEvent MissionFailed { get; }
        UnityEvent MissionEnded { get; }
        UnityEvent EnteredMissionProximity { get; }
        UnityEvent LeftMissionProximity { get; }

        void MissionEventBroadcaster_MissionStarted(IMissionDetailsProvider missionData);
        void MissionEventBroadcaster_MissionCompleted(IMissionDetailsProvider missionData);
        void MissionEventBroadcaster_MissionFailed();
        void MissionEventBroadcaster_MissionEnded();
        void MissionEventBroadcaster_EnteredMissionProximity();
        void MissionEventBroadcaster_LeftMissionProximity();
    }
}
