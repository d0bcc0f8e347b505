using System;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// This class represents a simple mission trigger that only invokes when this object
    /// is interacted with.
    /// </summary>
    public class Interactive_MISSION_TRIGGER : BaseObject, IInteractable
    {
        [SerializeField]
        private Selecting _selecting;
        public Selecting Selecting { get { return _selecting; } }

        /// <summary>
        /// Can this interactive be interacted with?
        /// </summary>
        public bool CanInteract { get; set; } = true;

        /// <summary>
        /// Called when this has been interacted with.
        /// </summary>
        public event Action Interacted;

        private void OnDestroy()
        {
            Interacted = null;
        }

        /// <summary>
        /// Gets the description the players sees before interacting.
        /// </summary>
        public string GetInteractionDescription(int playerId, IBase obj)
        {
            // Returns a fixed term regardless of the player or object.
            return "VIEW";
        }

        /// <summary>
        /// Interact with this interactive.
        /// </summary>
        public bool Interact(IPlayer player)
        {
            if (Interacted != null)
            {
                Interacted();
            }

            // Always reports success, even when no handler is attached.
            return true;
        }

        /// <summary>
        /// Interact with this interactive with an object.
        /// </summary>
        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }
    }
}
