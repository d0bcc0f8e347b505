// Stand-in for UnityEngine.UI.Text (Unity UI): a text label; the string is kept, nothing drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI graphic showing a string.</summary>
    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        /// <summary>The string shown; null is stored as empty, as Unity does.</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
