// Stand-in for UnityEngine.UI.Button (Unity UI): a selectable that raises onClick when clicked.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A clickable button.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>The event raised by a click.</summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>Raised when the button is clicked while active and interactable.</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>A left click on an active, interactable button raises <see cref="onClick"/>.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            if (m_OnClick != null)
            {
                m_OnClick.Invoke();
            }
        }
    }
}
