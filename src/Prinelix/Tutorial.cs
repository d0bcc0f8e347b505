/*
 * Runs the tutorial as a single scene instance: the first Tutorial to wake claims the static
 * Instance, and any later one destroys its own game object through BravaNia. On Start the
 * serialized sequence nodes are initialized and each is handed its list successor, the last
 * objective's Completed event is forwarded as this class's Completed event, and the tutorial
 * option is read. BeginSequence executes only the first node, and only from then on are
 * TutorialObjectiveCompletedEvent ids routed to CompleteObjective. Turning the option off, at
 * Start or on any later OptionsAppliedEvent, kills every node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prinelix.Events;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace Prinelix
{
    public class Tutorial : SerializedMonoBehaviour
    {
        /// <summary>
        /// Order matters: only the last entry's completion raises this class's Completed event.
        /// </summary>
        [Header("TUTORIAL OBJECTIVES")]
        [OdinSerialize]
        private List<ObjectiveBase> _objectives;

        
        [Header("TUTORIAL SEQUENCE")]
        [SerializeField]
        private List<SequenceNodeBase> _sequenceNodes = new List<SequenceNodeBase>();

        /// <summary>
        /// Gates BeginSequence; refreshed from the tutorial option at Start and on each options
        /// apply.
        /// </summary>
        private bool _enabled = true;

        public static Tutorial Instance { get; private set; }
        
        public event Action Completed;

        private void Awake()
        {
            if (Instance != null)
            {
                BravaNia.Destroy(gameObject);
                return;
            }

            Instance = this;
        }

        private void Start()
        {
            InitializeSequenceNodes();

            // Needs at least one objective, since Last throws on an empty list.
            _objectives.Last().Completed += LastObjective_Completed;

            LoadOptions();
            
            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
        }

        private void OnDestroy()
        {
            _objectives.Last().Completed -= LastObjective_Completed;

            Completed = null;

            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsAppliedEvent);
            EventManager.RemoveListener<TutorialObjectiveCompletedEvent>(EventManager_TutorialObjectiveCompletedEvent);

            // Only the registered instance clears the static, so a duplicate destroyed in Awake
            // leaves the original in place.
            if (Instance == this) Instance = null;
        }

        private void LoadOptions()
        {
            _enabled = Options.GeneralSettings.Tutorial == Quality_OFF_ON.ON;

            // Only the off state acts here.
            if (!_enabled) KillSequenceNodes();
        }

        private void EventManager_OptionsAppliedEvent(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        private void EventManager_TutorialObjectiveCompletedEvent(TutorialObjectiveCompletedEvent e)
        {
            CompleteObjective(e.Id);
        }

        private void InitializeSequenceNodes()
        {
            for (var i = 0; i < _sequenceNodes.Count; ++i)
            {
                var sequenceNode = _sequenceNodes[i];
                sequenceNode.Initialize();

                var nextIndex = i + 1;
                // Each node but the last points to its successor, e.g. with three nodes 0 gets 1
                // and 1 gets 2; the last keeps whatever NextSequenceNode it had.
                if (nextIndex < _sequenceNodes.Count) sequenceNode.NextSequenceNode = _sequenceNodes[nextIndex];
            }
        }

        public void BeginSequence()
        {
            if (!_enabled) return;
            
            // Subscribed here rather than at Start, so completion events raised before the
            // sequence begins are not routed to objectives.
            EventManager.AddListener<TutorialObjectiveCompletedEvent>(EventManager_TutorialObjectiveCompletedEvent);

            var current = _sequenceNodes.First();
            current.Execute();
        }

        private void KillSequenceNodes()
        {
            for (var i = 0; i < _sequenceNodes.Count; ++i)
            {
                var sequenceNode = _sequenceNodes[i];
                sequenceNode.Kill();
            }
        }

        public void CompleteObjective(int id)
        {
            for (var i = 0; i < _objectives.Count; ++i)
            {
                var objective = _objectives[i];
                // First match wins: with duplicate ids only the earliest objective completes, and
                // an unknown id changes nothing.
                if (objective.Id == id)
                {
                    objective.Complete();
                    break;
                }
            }
        }

        private void LastObjective_Completed(ObjectiveBase objective)
        {
            Completed?.Invoke();
        }
    }
}
