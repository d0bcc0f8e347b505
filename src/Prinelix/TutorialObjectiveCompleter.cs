/*
 * Raises a TutorialObjectiveCompletedEvent carrying its configured id at most once, either from
 * Start when _completeOnStart is set or from an outside call to Complete; any later call returns
 * early.
 */
using Prinelix.Events;
using UnityEngine;

namespace Prinelix
{
    public class TutorialObjectiveCompleter : MonoBehaviour
    {
        [SerializeField]
        private int _tutorialObjectiveId;

        [SerializeField]
        private bool _completeOnStart;

        private bool _completed;

        private void Start()
        {
            if (_completeOnStart) Complete();
        }

        public void Complete()
        {
            if (_completed) return;
            
            EventManager.RaiseEvent(new TutorialObjectiveCompletedEvent(_tutorialObjectiveId));
            _completed = true;
        }
    }
}
