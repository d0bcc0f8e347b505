/*
 * Extension methods that connect the six handler methods of an IMissionEventListener to the
 * matching events of an IMissionEventBroadcaster, and disconnect them again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix
{
    public static class IMissionEventListenerMixins
    {
        /// <summary>
        /// Each call adds one more subscription per event, so calling it twice for the same pair
        /// runs every handler twice per event.
        /// </summary>
        public static void ListenToBroadcaster(this IMissionEventListener listener, IMissionEventBroadcaster broadcaster)
        {
            broadcaster.MissionStarted += listener.MissionEventBroadcaster_MissionStarted;
            broadcaster.MissionCompleted += listener.MissionEventBroadcaster_MissionCompleted;
            broadcaster.MissionFailed += listener.MissionEventBroadcaster_MissionFailed;
            broadcaster.MissionEnded += listener.MissionEventBroadcaster_MissionEnded;
            broadcaster.EnteredMissionProximity += listener.MissionEventBroadcaster_EnteredMissionProximity;
            broadcaster.LeftMissionProximity += listener.MissionEventBroadcaster_LeftMissionProximity;
        }

        /// <summary>
        /// Call with the same listener and broadcaster pair used in ListenToBroadcaster so each
        /// handler added there is removed.
        /// </summary>
        public static void UnlistenToBroadcaster(this IMissionEventListener listener, IMissionEventBroadcaster broadcaster)
        {
            broadcaster.MissionStarted -= listener.MissionEventBroadcaster_MissionStarted;
            broadcaster.MissionCompleted -= listener.MissionEventBroadcaster_MissionCompleted;
            broadcaster.MissionFailed -= listener.MissionEventBroadcaster_MissionFailed;
            broadcaster.MissionEnded -= listener.MissionEventBroadcaster_MissionEnded;
            broadcaster.EnteredMissionProximity -= listener.MissionEventBroadcaster_EnteredMissionProximity;
            broadcaster.LeftMissionProximity -= listener.MissionEventBroadcaster_LeftMissionProximity;
        }
    }
}
