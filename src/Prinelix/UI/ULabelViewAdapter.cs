/*
 * Maps text, colour and enabled state onto a Unity UI Text, with values passed through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    /// <summary>
    /// A Text is added with this adapter when the GameObject has none.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class ULabelViewAdapter : LabelViewAdapterBase<Text>
    {
        public override string Text
        {
            get { return TextField.text; }
            set { TextField.text = value; }
        }

        public override Color Color
        {
            get { return TextField.color; }
            set { TextField.color = value; }
        }

        public override bool Enabled
        {
            get { return TextField.enabled; }
            set { TextField.enabled = value; }
        }
    }
}
