// Stand-in for UnityEngine.UI.CanvasScaler (Unity UI): the canvas scaling settings, kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>How a Canvas scales with the screen; the settings are kept, nothing is laid out.</summary>
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>How width and height are weighed against the reference resolution.</summary>
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        [SerializeField]
        private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField]
        private ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField]
        private float m_MatchWidthOrHeight = 0f;

        /// <summary>The resolution the UI was laid out for.</summary>
        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }

        public ScreenMatchMode screenMatchMode
        {
            get { return m_ScreenMatchMode; }
            set { m_ScreenMatchMode = value; }
        }

        /// <summary>0 matches the width, 1 the height, in between blends.</summary>
        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
