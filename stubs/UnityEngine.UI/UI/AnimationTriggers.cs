// Stand-in for UnityEngine.UI.AnimationTriggers (Unity UI): animator trigger names for selection states.
using System;

namespace UnityEngine.UI
{
    /// <summary>The animator trigger names used for each selection state.</summary>
    [Serializable]
    public class AnimationTriggers
    {
        [SerializeField]
        private string m_NormalTrigger = "Normal";
        [SerializeField]
        private string m_HighlightedTrigger = "Highlighted";
        [SerializeField]
        private string m_PressedTrigger = "Pressed";
        [SerializeField]
        private string m_DisabledTrigger = "Disabled";

        public string normalTrigger
        {
            get { return m_NormalTrigger; }
            set { m_NormalTrigger = value; }
        }

        public string highlightedTrigger
        {
            get { return m_HighlightedTrigger; }
            set { m_HighlightedTrigger = value; }
        }

        public string pressedTrigger
        {
            get { return m_PressedTrigger; }
            set { m_PressedTrigger = value; }
        }

        public string disabledTrigger
        {
            get { return m_DisabledTrigger; }
            set { m_DisabledTrigger = value; }
        }
    }
}
