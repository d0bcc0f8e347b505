// Stand-in for UnityEngine.UI.UserInterface (the game's multi-user addition to Unity UI): one player's UI with its EventSystem.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// One player's user interface: the selectables tied to it (see
    /// <see cref="Selectable.SetUserInterface"/>) select in its own EventSystem.
    /// </summary>
    public class UserInterface : UIBehaviour
    {
        [SerializeField]
        private EventSystem m_EventSystem;

        /// <summary>This interface's EventSystem: the assigned one, else the one on this object or below it.</summary>
        public EventSystem EventSystem
        {
            get
            {
                if (m_EventSystem == null)
                {
                    m_EventSystem = GetComponentInChildren<EventSystem>(true);
                }
                return m_EventSystem;
            }
        }
    }
}
