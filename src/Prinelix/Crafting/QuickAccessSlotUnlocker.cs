/*
 * Crafting this item raises a QuickAccessSlotUnlockedEvent for its creator at the configured
 * toolbelt level, optionally unlocks one more crafting combination, and then destroys the item.
 * Awake registers UnlockSlot on the Crafted event, so invoking Crafted before Awake has run does
 * nothing. The IPlaceable members do no work: Place is empty, and Placing and CheckProximity both
 * return false.
 */
using Prinelix.Events;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Crafting
{
    /// <summary>
    /// An item that can be crafted that it unlocks a quick access slot.
    /// </summary>
    public class QuickAccessSlotUnlocker : BaseObject, ICraftable, IPlaceable
    {
        [SerializeField]
        private int _toolbeltLevel = default;
        [SerializeField]
        private string _nextCombinationName = default;
        [SerializeField]
        private UnityEvent _crafted = default;

        public int CreatorId { get; set; }

        public bool CraftImmediate => true;

        public UnityEvent Crafted => _crafted;

        protected override void Awake()
        {
            base.Awake();
            Crafted.AddListener(UnlockSlot);
        }

        private void UnlockSlot()
        {
            EventManager.RaiseEvent(new QuickAccessSlotUnlockedEvent(CreatorId, _toolbeltLevel));

            if (!string.IsNullOrEmpty(_nextCombinationName))
            {
                // When a next combination is named, CreatorId is used as the index into
                // PlayerRegistry.AllPlayers, so it must be set to a valid player before Crafted is
                // invoked.
                IPlayer player = PlayerRegistry.AllPlayers[CreatorId];
                player.Crafter.CraftingCombinations.UnlockCombination(_nextCombinationName);
            }
            
            // Destruction comes last, after the event and the unlock, so the item is used up by a
            // single craft.
            gameObject.Destroy();
        }
        
        // IPlaceable:

        public bool CanPlace { get; set; }
        
        public float PlacingDistance { get; }
        
        public void Place()
        {
            
        }

        public bool Placing(Transform ghost, PrinelixRay ray, float yRotation)
        {
            return false;
        }

        public GhostCollider.ColliderType ColliderType { get; }
        
        public Mesh GhostMesh { get; }
        
        public Renderer GhostRenderer { get; }

        public bool CheckProximity(Transform ghost)
        {
            return false;
        }
    }
}
