/*
 * Trigger subclass that keeps the enable-gated Triggered event of MissionTrigger unchanged.
 */
using UnityEngine;

namespace Prinelix
{
    public class ProximityMissionTrigger : MissionTrigger
    {
        void Update()
        {
        }
    }
}
