using Prinelix.Serialization.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Prinelix
{
    [Serializable]
    public class MissionDetailsUnityEvent : UnityEngine.Events.UnityEvent<IMissionDetailsProvider>
    {
    }

    /// <summary>
    /// This class represents a mission.
    /// 
    /// Missions are expected to be driven by a mission host with an interchangeable goal.
    /// </summary>
    public class MissionControllerBase : SaveablePrefab, IMissionEventBroadcaster, IMissionDetailsProvider
    {
        /// <summary>
        /// The fail distance is twice the start distance, so players can move between 40 and 80
        /// units without restarting or failing the mission.
        /// </summary>
        private const float START_DISTANCE = 40.0f;
        private const float FAIL_DISTANCE = 80.0f;
        private const float PROXIMITY_DISTANCE = 15.0f;
		
        [SerializeField]
        private MissionAssetLoader _missionAssetLoader;

        [SerializeField]
        private MissionData _missionData;
        public IMissionData MissionData { get { return _missionData; } }
        public IMissionGoal MissionGoal { get; set; }

        private bool _missionActivated = false;
        private bool _missionCompleted = false;
        private bool _inProximity = false;

        public event Action<IMissionDetailsProvider> MissionStarted;
        protected virtual void OnMissionStarted(IMissionDetailsProvider missionDetailsProvider)
        {
            if (MissionStarted != null)
            {
                MissionStarted(missionDetailsProvider);
            }
        }

        public event Action<IMissionDetailsProvider> MissionCompleted;
        protected virtual void OnMissionCompleted(IMissionDetailsProvider missionDetailsProvider)
        {
            if (MissionCompleted != null)
            {
                MissionCompleted(missionDetailsProvider);
            }
        }

        public event Action MissionFailed;
        protected virtual void OnMissionFailed()
        {
            if (MissionFailed != null)
            {
                MissionFailed();
            }
        }

        public event Action MissionEnded;
        protected virtual void OnMissionEnded()
        {
            if (MissionEnded != null)
            {
                MissionEnded();
            }
        }

        public event Action EnteredMissionProximity;
        protected virtual void OnEnteredMissionProximity()
        {
            if (EnteredMissionProximity != null)
            {
                EnteredMissionProximity();
            }
        }

        public event Action LeftMissionProximity;
        protected virtual void OnLeftMissionProximity()
        {
            if (LeftMissionProximity != null)
            {
                LeftMissionProximity();
            }
        }

        private void Start()
        {
            StartCoroutine(Initialize_Sequence());
        }

        /// <summary>
        /// Initializes this missions and anything it needs.
        /// </summary>
        private IEnumerator<float> Initialize_Sequence()
        {
            // Wait for mission assets bundles to load.
            _missionAssetLoader.LoadedGoal += MissionAssetLoader_LoadedGoal;
            _missionAssetLoader.LoadFailed += MissionAssetLoader_LoadFailed;
            // Loading starts before level loading finishes. The goal arrives through the
            // LoadedGoal callback.
            _missionAssetLoader.Load();
            
            // Wait for all levels to load before we start polling.
            while (LevelLoader.IsLoading())
            {
                // Yields once per frame until all levels have loaded.
                yield return 0.0f;
            }

            // Wait for the mission to start and finish.
            InvokeRepeating("PollActivation_InvokeRepeating", 0.0f, 1.0f);
        }

        private void OnDestroy()
        {
            MissionStarted = null;
            MissionCompleted = null;
            MissionFailed = null;
            MissionEnded = null;
            EnteredMissionProximity = null;
            LeftMissionProximity = null;
        }

        private void PollActivation_InvokeRepeating()
        {
            // Cancel the polling if the mission is already complete.
            if (_missionCompleted)
            {
                CancelInvoke("PollActivation_InvokeRepeating");
                return;
            }

            // If there is no goal, exit.
            if (MissionGoal == null) { return; }

            // Get the distance of the closest player to the mission.
            float distanceToMission;
            // Only the distance is used. The player returned by the call is discarded.
            PlayerUtilities.FindClosestPlayer(transform.position, out distanceToMission);

            // Start the mission if a player is close enough.
            if (distanceToMission < START_DISTANCE && !_missionActivated)
            {
                OnMissionStarted(this);
                _missionActivated = true;
            }
            // If not close enough and the mission has started, end it.
            else if (distanceToMission > FAIL_DISTANCE && _missionActivated)
            {
                // Failing also resets the goal, so a returning player starts it fresh. The return
                // skips the proximity checks for that tick.
                OnMissionFailed();
                OnMissionEnded();
                MissionGoal.Reset();
                _missionActivated = false;
                return;
            }

            // Get the distance of the closest player to the goal.
            float distanceToGoal;
            PlayerUtilities.FindClosestPlayer(MissionGoal.Location, out distanceToGoal);

            // If a player is near the desired area, inform the players of the progress.
            if (distanceToGoal < PROXIMITY_DISTANCE && !_inProximity)
            {
                OnEnteredMissionProximity();
                _inProximity = true;
            }
            else if (distanceToGoal > PROXIMITY_DISTANCE && _inProximity)
            {
                OnLeftMissionProximity();
                _inProximity = false;
            }
        }

        private void MissionAssetLoader_LoadedGoal(IMissionGoal goal)
        {
            MissionGoal = goal;
            // The handler is never removed here. It relies on the goal being destroyed along with
            // the loader.
            MissionGoal.Completed += MissionGoal_Completed;
        }

        private void MissionAssetLoader_LoadFailed()
        {
            // Warn everyone the mission failed to create.
            Prinelix.UI.LocalizedNotification notification = new Prinelix.UI.LocalizedNotification(new Prinelix.UI.Notification());
            notification.Priority = Prinelix.UI.NotificationPriority.Immediate;
            notification.Duration = 4.0f;
            notification.MessageText.SetTerm("MISSIONS_MISSION_ASSET_LOADER_FAILED");
            notification.Raise();
        }

        private void MissionGoal_Completed()
        {
            // Completion is permanent. The next poll cancels the repeating invoke.
            _missionCompleted = true;
            _missionActivated = false;

            // Deliver rewards.
            MissionData.RewardProvider.DoRewards();

            OnMissionCompleted(this);
            OnMissionEnded();
        }

        public override JObject Save()
        {
            JObject json = base.Save();
            // The transform is saved so a mission placed in the world reloads at the same spot.
            JObject transformState = JSerializer.Serialize(transform);
            json.AddField("Transform", transformState);

            return json;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            // Load transform state.
            JObject transformState = data.GetField("Transform");
            JSerializer.DeserializeInto(transformState, transform);
        }
    }
}
