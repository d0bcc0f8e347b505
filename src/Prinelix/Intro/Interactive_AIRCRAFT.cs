/*
 * A selectable aircraft object that shows a localized name but does nothing when used. Its one
 * live path is Activate, which forwards a flag to the Activated event. Every IBase method is
 * empty, and every getter-only IBase property keeps its default value. Interact and
 * InteractWithObject both report false, and this class never raises Interacted.
 */
using Prinelix.Crafting;
using Prinelix.Language;
using UnityEngine.Events;

namespace Prinelix.Intro
{
    public class Interactive_AIRCRAFT :
        UnityEngine.MonoBehaviour,
        IInteractable,
        ISelectable,
        IBase
    {
        #region FIELDS
        /// <summary>
        /// A localization term that DisplayName returns unchanged.
        /// </summary>
        [UnityEngine.SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        string _displayName;

        /// <summary>
        /// Starts null until serialized data fills it; the Selecting property returns it as is.
        /// </summary>
        [PREFAB_PROCESSOR_GetComponent]
        [UnityEngine.SerializeField]
        Selecting _selecting = null;

        UnityEngine.CursorLockMode _cursorLockMode = UnityEngine.CursorLockMode.None;
        bool _cursorVisible = false;
        #endregion //FIELDS

        #region PROPERTIES
        /// <summary>
        /// Fixed to Empty, so this object never matches a crafting type.
        /// </summary>
        public CraftingType CraftingType { get; } =
            CraftingType.Empty;

        public bool CanInteract { get; set; } = true;
        #endregion //PROPERTIES

        #region CONSTRUCTORS
        public Interactive_AIRCRAFT() { }
        #endregion //CONSTRUCTORS

        #region ISELECTABLE INTERFACE
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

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
        /// <summary>
        /// Getter-only with no initializer, so RaycastMode and IsDamageable always return their
        /// type defaults.
        /// </summary>
        public RaycastMode RaycastMode { get; }
        public bool CanParent { get; set; }
        public bool IsDamageable { get; }

        /// <summary>
        /// An empty string, so there is no interaction prompt whatever item is held.
        /// </summary>
        public string GetInteractionDescription(int playerId, IBase obj)
        {
            return string.Empty;
        }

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
        /// Explicit implementations that route IBase.gameObject and IBase.transform to the
        /// component's own.
        /// </summary>
        UnityEngine.GameObject IBase.gameObject
        {
            get { return base.gameObject; }
        }

        UnityEngine.Transform IBase.transform
        {
            get { return base.transform; }
        }
        #endregion //IBASE INTERFACE

        /// <summary>
        /// Activated is a public field and may be null when unassigned; the early return keeps
        /// Activate a no-op in that case.
        /// </summary>
        public void Activate(bool activate)
        {
            if (Activated == null)
            {
                return;
            }

            Activated.Invoke(activate);
        }


        #region PUBLIC TOOL FUNCTIONS
        /// <summary>
        /// Always fails, so using the aircraft directly has no effect here.
        /// </summary>
        public bool Interact(IPlayer player)
        {
            return false;
        }

        /// <summary>
        /// The held object is ignored, so this also returns false.
        /// </summary>
        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }
        #endregion //PUBLIC TOOL FUNCTIONS


        #region EVENTS
        public UnityEvent Interacted;
        public BoolUnityEvent Activated;
        #endregion //EVENTS
    }
}
