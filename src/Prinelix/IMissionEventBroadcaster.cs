/*
 * Publishes mission lifecycle events as C# events. Start and completion carry the mission details
 * provider, while failure, end, and entering or leaving proximity carry nothing.
 */
using System;

namespace Prinelix
{
    public interface IMissionEventBroadcaster
    {
        event Action<IMissionDetailsProvider> MissionStarted;
        event Action<IMissionDetailsProvider> MissionCompleted;
        event Action MissionFailed;
        event Action MissionEnded;
        event Action EnteredMissionProximity;
        event Action LeftMissionProximity;
    }
}
