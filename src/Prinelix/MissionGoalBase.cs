/*
 * Abstract mission goal exposing two events raised by virtual OnUpdateCompletion and OnCompleted;
 * subclasses supply name, location, progress and reset.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public abstract class MissionGoalBase : MonoBehaviour, IMissionGoal
    {
        public abstract string Name { get; }
        public abstract Vector3 Location { get; }

        public event Action UpdateCompletion;

        /// <summary>
        /// The value argument is not passed on; subscribers read progress through
        /// GetCompletionPercent.
        /// </summary>
        public virtual void OnUpdateCompletion(float value)
        {
            UpdateCompletion?.Invoke();
        }

        public event Action Completed;
        
        public virtual void OnCompleted()
        {
            Completed?.Invoke();
        }

        public abstract float GetCompletionPercent();
        public abstract void Reset();

        protected virtual void OnDestroy()
        {
            UpdateCompletion = null;
            Completed = null;
        }
    }
}
