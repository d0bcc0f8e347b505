/*
 * Scene component that re-raises mission events through UnityEvents wired in the inspector. Code
 * without a direct reference calls GetMissionEventListener, which caches the first relay found in
 * the scene. If there is none, it logs an error and returns a shared null listener. Each
 * MissionEventBroadcaster_ method forwards one event to its UnityEvent, and the matching property
 * exposes that UnityEvent so listeners can be added from code. OnDestroy removes runtime listeners
 * and clears the cache, so the next lookup searches again.
 */
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Represents an object that holds on to <see cref="MissionEventListener"/>.
    /// 
    /// This is for decoupling and some lazy objects that do not need a full reference to the 
    /// <see cref="IMissionEventListener"/>.
    /// </summary>
    public class MissionEventBroadcasterRelay : MonoBehaviour, IMissionEventListener
    {
        /// <summary>
        /// This is the instance of this class.
        /// </summary>
        private static MissionEventBroadcasterRelay _Instance;

        [SerializeField]
        private MissionDetailsUnityEvent _missionStarted;

        [SerializeField]
        private MissionDetailsUnityEvent _missionCompleted;

        [SerializeField]
        private UnityEngine.Events.UnityEvent _missionFailed;

        [SerializeField]
        private UnityEngine.Events.UnityEvent _missionEnded;

        [SerializeField]
        private UnityEngine.Events.UnityEvent _enteredMissionProximity;

        [SerializeField]
        private UnityEngine.Events.UnityEvent _leftMissionProximity;

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static IMissionEventListener GetMissionEventListener()
        {
            // Unity's overloaded null check also treats a destroyed cached relay as missing, so a
            // destroyed relay triggers a new search.
            if (_Instance == null)
            {
                // FindObjectOfType searches loaded active objects and returns one match; if there
                // are several relays, which one is returned is not defined.
                _Instance = FindObjectOfType<MissionEventBroadcasterRelay>();
                if (_Instance == null)
                {
                    Debug.LogError("MissionEventBroadcasterRelay::Get:: No MissionEventBroadcasterRelay found!");
                    // A failed lookup is not cached, so every call without a relay searches and
                    // logs again. Callers get the single instance that NullObject creates for
                    // NullMissionEventListener.
                    return NullObject<NullMissionEventListener>.Instance;
                }
            }

            return _Instance;
        }

        /// <summary>
        /// Returns the same UnityEvent that the forwarder below invokes.
        /// </summary>
        public MissionDetailsUnityEvent MissionStarted
        {
            get { return _missionStarted; }
        }

        public void MissionEventBroadcaster_MissionStarted(IMissionDetailsProvider missionData)
        {
            // An unassigned event is skipped instead of invoked.
            if (_missionStarted == null) { return; }
            _missionStarted.Invoke(missionData);
        }

        public MissionDetailsUnityEvent MissionCompleted
        {
            get { return _missionCompleted; }
        }

        public void MissionEventBroadcaster_MissionCompleted(IMissionDetailsProvider missionData)
        {
            if (_missionCompleted == null) { return; }
            _missionCompleted.Invoke(missionData);
        }

        public UnityEngine.Events.UnityEvent MissionFailed
        {
            get { return _missionFailed; }
        }

        public void MissionEventBroadcaster_MissionFailed()
        {
            if (_missionFailed == null) { return; }
            _missionFailed.Invoke();
        }

        public UnityEngine.Events.UnityEvent MissionEnded
        {
            get { return _missionEnded; }
        }

        public void MissionEventBroadcaster_MissionEnded()
        {
            if (_missionEnded == null) { return; }
            _missionEnded.Invoke();
        }

        public UnityEngine.Events.UnityEvent EnteredMissionProximity
        {
            get { return _enteredMissionProximity; }
        }

        public void MissionEventBroadcaster_EnteredMissionProximity()
        {
            if (_enteredMissionProximity == null) { return; }
            _enteredMissionProximity.Invoke();
        }

        public UnityEngine.Events.UnityEvent LeftMissionProximity
        {
            get { return _leftMissionProximity; }
        }

        public void MissionEventBroadcaster_LeftMissionProximity()
        {
            if (_leftMissionProximity == null) { return; }
            _leftMissionProximity.Invoke();
        }

        /// <summary>
        /// RemoveAllListeners clears only listeners added from code; persistent listeners set in
        /// the inspector stay on the serialized events.
        /// </summary>
        private void OnDestroy()
        {
            // Cleanup the unity events.
            _missionStarted.RemoveAllListeners();
            _missionCompleted.RemoveAllListeners();
            _missionFailed.RemoveAllListeners();
            _missionEnded.RemoveAllListeners();
            _enteredMissionProximity.RemoveAllListeners();
            _leftMissionProximity.RemoveAllListeners();

            // Clearing the cache lets the next lookup find a replacement relay.
            _Instance = null;
        }
    }
}
