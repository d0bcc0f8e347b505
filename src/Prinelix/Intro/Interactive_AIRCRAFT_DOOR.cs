/*
 * An aircraft door that opens when used. Interact calls Open on the door, raises Opened with this
 * door as the sender and empty event data, and reports success. The prompt key switches between
 * close and open based only on IsOpened. The name is a fixed term, and every IBase method is
 * empty.
 */
using Prinelix.Crafting;
using UnityEngine.Events;

namespace Prinelix.Intro
{
    public class Interactive_AIRCRAFT_DOOR :
        UnityEngine.MonoBehaviour,
        IInteractable,
        ISelectable,
        IDoor,
        IBase
    {
        #region FIELDS
        [UnityEngine.SerializeField]
        private Selecting _selecting = null;

        /// <summary>
        /// The door parts returned through Doors; the array stays null if nothing is assigned.
        /// </summary>
        [UnityEngine.SerializeField]
        private Door[] _doors;

        [UnityEngine.Header("EVENTS")]
        public BaseActionUnityEvent Opened;
        #endregion //FIELDS

        #region PROPERTIES
        public CraftingType CraftingType { get; } =
            CraftingType.Empty;

        public bool CanInteract { get; set; } = true;
        #endregion //PROPERTIES

        #region CONSTRUCTORS
        public Interactive_AIRCRAFT_DOOR() { }
        #endregion //CONSTRUCTORS

        #region ISELECTABLE INTERFACE
        public Selecting Selecting
        {
            get
            {
                return _selecting;
            }
        }
        #endregion //ISELECTABLE INTERFACE

        #region IDOOR INTERFACE
        public Door[] Doors
        {
            get
            {
                return _doors;
            }
        }

        /// <summary>
        /// Public auto-properties that no code in this class writes; they hold whatever Open or
        /// other callers set.
        /// </summary>
        public bool IsOpened { get; set; }
        public bool IsOpening { get; set; }
        #endregion //IDOOR INTERFACE

        #region IBASE INTERFACE
        /// <summary>
        /// A fixed term, so every instance shows the same name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return "INTERACTIVE_TYPE_BUILDING_DOOR";
            }
        }

        public UnityEngine.Transform TransformParent { get; set; }
        public RaycastMode RaycastMode { get; }
        public bool CanParent { get; set; }
        public bool IsDamageable { get; }

        public void Damage(float damage, IBase damager)
        {
        }

        public void Destroy()
        {
        }

        public void Parent()
        {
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

        #region PUBLIC TOOL FUNCTIONS
        public bool Interact(IPlayer player)
        {
            // Open runs before Opened fires, so listeners see the door after Open has acted.
            this.Open();
            // The null-conditional call skips the event when it is unassigned. Success is reported
            // either way.
            Opened?.Invoke(this, BaseActionEventData.Empty);
            return true;
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }

        /// <summary>
        /// The key comes only from IsOpened; playerId and obj are ignored.
        /// </summary>
        public string GetInteractionDescription(int playerId, IBase obj)
        {
            return IsOpened ?
                "ITEM_INTERACTION_DESCRIPTION_CLOSE" :
                "ITEM_INTERACTION_DESCRIPTION_OPEN";
        }
        #endregion //PUBLIC TOOL FUNCTIONS
    }
}
