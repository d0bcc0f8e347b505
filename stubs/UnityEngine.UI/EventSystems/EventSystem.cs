// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI, with the game's multi-user Suspend): tracks the selected object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds the selected UI object and sends select/deselect messages when it changes. There is no
    /// input module here, so nothing is polled per frame; suspension is kept as state.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_enabledSystems = new List<EventSystem>();

        private GameObject _currentSelected;
        private bool _selecting;
        private bool _suspended;

        /// <summary>The first enabled EventSystem (the primary player's), or null when none is enabled.</summary>
        public static EventSystem main
        {
            get
            {
                // Systems destroyed without being disabled (e.g. by an engine reset) are dropped.
                s_enabledSystems.RemoveAll(system => system == null);
                return s_enabledSystems.Count > 0 ? s_enabledSystems[0] : null;
            }
        }

        /// <summary>The selected GameObject, or null.</summary>
        public GameObject currentSelectedGameObject
        {
            get { return _currentSelected; }
        }

        /// <summary>True while a selection change is being sent out.</summary>
        internal bool alreadySelecting
        {
            get { return _selecting; }
        }

        /// <summary>Stops (true) or resumes (false) this system's processing of input.</summary>
        public void Suspend(bool suspend)
        {
            _suspended = suspend;
        }

        /// <summary>
        /// Makes <paramref name="selected"/> the selected object: the old one gets OnDeselect, the
        /// new one OnSelect. A change requested while one is being sent is refused, as in Unity.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            _selecting = true;
            try
            {
                if (selected == _currentSelected)
                {
                    return;
                }

                GameObject previous = _currentSelected;
                HandlerDispatch.Send<IDeselectHandler>(previous, handler => handler.OnDeselect(pointer));
                _currentSelected = selected;
                HandlerDispatch.Send<ISelectHandler>(selected, handler => handler.OnSelect(pointer));
            }
            finally
            {
                _selecting = false;
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_enabledSystems.Contains(this))
            {
                s_enabledSystems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            s_enabledSystems.Remove(this);
            base.OnDisable();
        }
    }
}
