// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of drawable UI elements; colour kept, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A UI element with a colour, drawn by the Canvas it sits under.</summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        /// <summary>The tint of the element.</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>The nearest Canvas in this object or its parents, or null.</summary>
        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }
    }
}
