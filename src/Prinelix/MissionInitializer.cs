/*
 * On Start, connects the listener from MissionEventBroadcasterRelay to the serialized mission
 * through the listener mixins, and disconnects it on destroy.
 */
using UnityEngine;

namespace Prinelix
{
    public class MissionInitializer : MissionInitializerBase
    {
        protected override void WireMission()
        {
            IMissionEventListener listener = MissionEventBroadcasterRelay.GetMissionEventListener();
            listener.ListenToBroadcaster(Mission);
        }

        protected override void UnwireMission()
        {
            IMissionEventListener listener = MissionEventBroadcasterRelay.GetMissionEventListener();
            listener.UnlistenToBroadcaster(Mission);
        }
    }
}
