/*
 * Base component that calls WireMission once in Start and UnwireMission in OnDestroy, giving
 * subclasses the serialized mission through Mission.
 */
using UnityEngine;

namespace Prinelix
{
    public abstract class MissionInitializerBase : MonoBehaviour
    {
        [SerializeField]
		[PREFAB_PROCESSOR_GetComponent]
        MissionControllerBase _mission;
        protected MissionControllerBase Mission { get { return _mission;  } }

        protected abstract void WireMission();

        protected abstract void UnwireMission();

        protected virtual void Start()
        {
            WireMission();
        }

        protected virtual void OnDestroy()
        {
            UnwireMission();
        }
    }
}
