/*
 * A button adapter whose Text and Color go to a label adapter, so changing the colour recolours
 * the label, not the button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    public class ULabelButtonViewAdapter : UButtonViewAdapter, ILabelButtonViewAdapter
    {
        [SerializeField]
        private ULabelViewAdapter _label;

        protected ULabelViewAdapter Label
        {
            get
            {
                // Unity's bool check counts an unassigned or destroyed label as missing. The label
                // is then looked up once on this GameObject.
                if (!_label)
                {
                    _label = GetComponent<ULabelViewAdapter>();
                }

                return _label;
            }
        }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        public override Color Color
        {
            get { return Label.Color; }
            set { Label.Color = value; }
        }
    }
}
