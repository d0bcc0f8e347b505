// Stand-in for TMPro.TMP_Text (TextMesh Pro): the base of TextMesh Pro text components; the string is kept, nothing drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>Base of the TextMesh Pro text components.</summary>
    public abstract class TMP_Text : Graphic
    {
        [SerializeField]
        private string m_text = string.Empty;

        /// <summary>The string shown.</summary>
        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
