/*
 * Runs a step-by-step interaction sequence. Each Interact raises Interacted with the current stage
 * cast to InteractionSequence, advances the stage counter, then deactivates the whole GameObject.
 * The counter lives on the component and deactivation does not reset it, so once the object is
 * enabled again the next interaction sends the following stage. Activate only toggles CanInteract,
 * and Interact itself does not read that flag.
 */
using System;

using UnityEngine;

using Prinelix.Crafting;

namespace Prinelix.Intro
{
    public class Interactive_AIRCRAFT_COCKPIT :
        UnityEngine.MonoBehaviour,
        IInteractable,
        ISelectable,
        IBase
    {
        #region FIELDS
        [PREFAB_PROCESSOR_GetComponent]
        [UnityEngine.SerializeField]
        private Selecting _selecting = null;

        /// <summary>
        /// Listeners get the stage as an InteractionSequence value, so the order of steps is the
        /// order of that enum.
        /// </summary>
        [UnityEngine.Header("EVENTS")]
        public InteractionSequenceEvent Interacted;
        #endregion //FIELDS

        #region PROPERTIES
        /// <summary>
        /// Has a protected setter, and Start writes it back to empty.
        /// </summary>
        public string DisplayName { get; protected set; } =
            string.Empty;

        public CraftingType CraftingType { get; } =
            CraftingType.Empty;

        public bool CanInteract { get; set; } =
            true;

        /// <summary>
        /// Stages start at 0 and are cast straight to InteractionSequence, so they must match that
        /// enum's values.
        /// </summary>
        private int _currentStage = 0;
        #endregion //PROPERTIES

        #region ISELECTABLE INTERFACE
        public Selecting Selecting
        {
            get
            {
                return _selecting;
            }
        }
        #endregion //ISELECTABLE INTERFACE

        #region IBASE INTERFACE
        public UnityEngine.Transform TransformParent { get; set; }
        public RaycastMode RaycastMode { get; }
        public bool CanParent { get; set; }
        public bool IsDamageable { get; }

        /// <summary>
        /// Always an empty prompt, whatever the player or item.
        /// </summary>
        public string GetInteractionDescription(int playerId, IBase obj)
        {
            string description = string.Empty;

            return description;
        }

        UnityEngine.GameObject IBase.gameObject
        {
            get { return base.gameObject; }
        }

        UnityEngine.Transform IBase.transform
        {
            get { return base.transform; }
        }
        #endregion //IBASE INTERFACE


        #region UNITY MESSAGES
        /// <summary>
        /// Reapplies the starting values when Start runs, overwriting any CanInteract change made
        /// before that point.
        /// </summary>
        private void Start()
        {
            DisplayName = string.Empty;
            CanInteract = true;
        }
        #endregion //UNITY MESSAGES

        #region PUBLIC TOOL FUNCTIONS
        public void Damage(float damage, IBase damager)
        {
        }

        public void Destroy()
        {
        }

        public void Parent()
        {
        }

        /// <summary>
        /// Sets only CanInteract; it does not touch the stage or the object's active state.
        /// </summary>
        public void Activate(bool toggle)
        {
            CanInteract = toggle;
        }

        public bool Interact(IPlayer player)
        {
            if (Interacted != null)
            {
                // The stage is raised before it is incremented, so the first interaction sends
                // stage 0, CheckSystems.
                Interacted.Invoke((InteractionSequence)_currentStage);
            }

            // The stage advances even when no one is listening to Interacted, so a stage with no
            // listener is skipped.
            _currentStage++;
            // The cockpit hides itself after each step; it stays inactive until something enables
            // it again. The method then returns false although the event was raised.
            gameObject.SetActive(false);
            return false;
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }
        #endregion //PUBLIC TOOL FUNCTIONS
    }

    /// <summary>
    /// Marked Serializable so Unity can store and show the InteractionSequence-typed event in the
    /// inspector.
    /// </summary>
    [Serializable]
    public class InteractionSequenceEvent : UnityEngine.Events.UnityEvent<InteractionSequence> { }
}
