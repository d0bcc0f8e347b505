using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A button whose text and colour go to a TextMesh Pro label.
    /// </summary>
    public class TMPLabelButtonViewAdapter : UButtonViewAdapter, ILabelButtonViewAdapter
    {
        [SerializeField]
        private TMPLabelViewAdapter _label;

        protected TMPLabelViewAdapter Label
        {
            get
            {
                // An unassigned or destroyed label falls back to one on this object or its children.
                if (!_label)
                {
                    _label = GetComponentInChildren<TMPLabelViewAdapter>();
                }

                return _label;
            }
        }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        /// <summary>
        /// Colour goes to the label text instead of the button.
        /// </summary>
        public override Color Color
        {
            get { return Label.Color; }
            set { Label.Color = value; }
        }
    }
}
