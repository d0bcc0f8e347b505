// Stand-in for UnityEngine.UI.Navigation (Unity UI): how a Selectable moves to its neighbours.
using System;

namespace UnityEngine.UI
{
    /// <summary>Navigation mode and explicit neighbours of a Selectable.</summary>
    [Serializable]
    public struct Navigation
    {
        /// <summary>How the neighbours are found.</summary>
        public enum Mode
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            Automatic = 3,
            Explicit = 4
        }

        [SerializeField]
        private Mode m_Mode;
        [SerializeField]
        private Selectable m_SelectOnUp;
        [SerializeField]
        private Selectable m_SelectOnDown;
        [SerializeField]
        private Selectable m_SelectOnLeft;
        [SerializeField]
        private Selectable m_SelectOnRight;

        public Mode mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        /// <summary>The neighbour above, used in Explicit mode.</summary>
        public Selectable selectOnUp
        {
            get { return m_SelectOnUp; }
            set { m_SelectOnUp = value; }
        }

        /// <summary>The neighbour below, used in Explicit mode.</summary>
        public Selectable selectOnDown
        {
            get { return m_SelectOnDown; }
            set { m_SelectOnDown = value; }
        }

        /// <summary>The neighbour to the left, used in Explicit mode.</summary>
        public Selectable selectOnLeft
        {
            get { return m_SelectOnLeft; }
            set { m_SelectOnLeft = value; }
        }

        /// <summary>The neighbour to the right, used in Explicit mode.</summary>
        public Selectable selectOnRight
        {
            get { return m_SelectOnRight; }
            set { m_SelectOnRight = value; }
        }
    }
}
