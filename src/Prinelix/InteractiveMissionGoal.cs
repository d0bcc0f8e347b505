using UnityEngine;

/// <summary>
/// This class represents a <see cref="MissionGoalBase"/> that can be interacted
/// with.
/// </summary>
namespace Prinelix
{
    public class InteractiveMissionGoal : MissionGoalBase
    {
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private InteractiveObject_GOAL _interactiveObject;

        public override string Name
        {
            get
            {
                return _interactiveObject.DisplayName;
            }
        }

        public override Vector3 Location
        {
            get
            {
                return transform.position;
            }
        }

        public override float GetCompletionPercent()
        {
            // Reports health units rather than a 0 to 1 fraction.
            return _interactiveObject.GetHealthUnits();
        }

        public override void Reset()
        {
            _interactiveObject.Reset();
        }

        /// <summary>
        /// Called when this goal is damaged.
        /// </summary>
        public void Goal_Damaged(IBase sender, IBaseActionEventData data)
        {
            // The damage event value is passed straight through as the completion update.
            OnUpdateCompletion(data.Value);
        }
    }
}
