// Stand-in for UnityEngine.UI.Selectable (Unity UI, with the game's per-player SetUserInterface): an element that can be selected.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI element that can be the selected object of an EventSystem. When it belongs to a
    /// <see cref="UserInterface"/> (set with <see cref="SetUserInterface"/>, or taken from the
    /// <see cref="UserInterfaceContext"/> open when it wakes) it uses that interface's EventSystem,
    /// otherwise the main one.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private Navigation m_Navigation = new Navigation { mode = Navigation.Mode.Automatic };
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private Graphic m_TargetGraphic;

        private UserInterface _userInterface;

        /// <summary>How navigation leaves this element; a struct, so changes must be assigned back.</summary>
        public Navigation navigation
        {
            get { return m_Navigation; }
            set { m_Navigation = value; }
        }

        /// <summary>
        /// Whether the element reacts to input. Turning it off while it is selected clears the
        /// selection, as in Unity.
        /// </summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }
                m_Interactable = value;

                EventSystem eventSystem = SelectionEventSystem;
                if (!m_Interactable && eventSystem != null && eventSystem.currentSelectedGameObject == gameObject)
                {
                    eventSystem.SetSelectedGameObject(null);
                }
            }
        }

        /// <summary>The graphic that shows the element's state; found on the same object when unset.</summary>
        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        /// <summary>The EventSystem this element selects itself in.</summary>
        private EventSystem SelectionEventSystem
        {
            get
            {
                if (_userInterface != null)
                {
                    return _userInterface.EventSystem;
                }
                return EventSystem.main;
            }
        }

        /// <summary>Ties this element to one player's interface, so it selects in that interface's EventSystem.</summary>
        public void SetUserInterface(UserInterface userInterface)
        {
            _userInterface = userInterface;
        }

        /// <summary>Interactable itself and not switched off by a CanvasGroup above it.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }

            Transform current = transform;
            while (current != null)
            {
                CanvasGroup group = current.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                {
                    return false;
                }
                current = current.parent;
            }
            return true;
        }

        /// <summary>Makes this element the selected object of its EventSystem.</summary>
        public virtual void Select()
        {
            EventSystem eventSystem = SelectionEventSystem;
            if (eventSystem == null || eventSystem.alreadySelecting)
            {
                return;
            }
            eventSystem.SetSelectedGameObject(gameObject);
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_TargetGraphic == null)
            {
                m_TargetGraphic = GetComponent<Graphic>();
            }

            // Elements made inside a UserInterfaceContext join that player's interface.
            UserInterface contextInterface = UserInterfaceContext.Current;
            if (contextInterface != null)
            {
                _userInterface = contextInterface;
            }
        }
    }
}
