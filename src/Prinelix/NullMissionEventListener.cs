/*
 * Null-object listener: it exposes six Unity events and implements every IMissionEventListener
 * handler by logging an error, so any mission event routed to it is reported in the log rather
 * than acted on.
 */
using UnityEngine;

namespace Prinelix
{
    public class NullMissionEventListener : NullObject<NullMissionEventListener>, IMissionEventListener
    {
        /// <summary>
        /// Each event is created once per instance and never invoked by this class, so listeners
        /// added to them are not called from here.
        /// </summary>
        public MissionDetailsUnityEvent MissionStarted { get; } = new MissionDetailsUnityEvent();
        public MissionDetailsUnityEvent MissionCompleted { get; } = new MissionDetailsUnityEvent();
        public UnityEngine.Events.UnityEvent MissionFailed { get; } = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent MissionEnded { get; } = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent EnteredMissionProximity { get; } = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent LeftMissionProximity { get; } = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// Takes no action with missionData; only the error is logged, and the five handlers below
        /// behave the same way.
        /// </summary>
        public void MissionEventBroadcaster_MissionStarted(IMissionDetailsProvider missionData)
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }

        public void MissionEventBroadcaster_MissionCompleted(IMissionDetailsProvider missionData)
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }

        public void MissionEventBroadcaster_MissionFailed()
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }

        public void MissionEventBroadcaster_MissionEnded()
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }

        public void MissionEventBroadcaster_EnteredMissionProximity()
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }

        public void MissionEventBroadcaster_LeftMissionProximity()
        {
            Debug.LogError("NullMissionEventListener:: Not implemented.");
        }
    }
}
