using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// This class represents a simple mission trigger that only invokes when this object
    /// is interacted with.
    /// </summary>
    public class InteractiveMissionTrigger : MissionTrigger
    {
        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Interactive_MISSION_TRIGGER _interactiveObject;

        private void Start()
        {
            // Subscribed in Start and removed in OnDestroy, so there is one subscription per
            // lifetime.
            _interactiveObject.Interacted += OnTriggered;
        }

        protected override void OnDestroy()
        {
            _interactiveObject.Interacted -= OnTriggered;

            base.OnDestroy();
        }

        /// <summary>
        /// Enables the mission trigger to allow it to be interacted with.
        /// </summary>
        public override void Enable()
        {
            base.Enable();

            // Mirrors the base Enabled state, so interaction follows whatever the base class
            // decided.
            _interactiveObject.CanInteract = Enabled;
        }

        /// <summary>
        /// Disables the mission trigger to prevent it from being interacted with.
        /// </summary>
        public override void Disable()
        {
            base.Disable();

            _interactiveObject.CanInteract = Enabled;
        }
    }
}
