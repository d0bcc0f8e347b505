using System;
using TMPro;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A TextMesh Pro text is required on the same object, and every property forwards to it.
    /// TextChanged is raised when Text is set to a different string. Text reads back what was
    /// set (a term a Localizer translates on screen), or the text shown when nothing was set.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TMPLabelViewAdapter : LabelViewAdapterBase<TextMeshProUGUI>
    {
        public event Action<ILabelViewAdapter, EventArgs> TextChanged;

        private string _text;

        public override string Text
        {
            get { return _text ?? TextField.text; }
            set
            {
                if (Text == value) { return; }

                _text = value;
                TextField.text = value;
                OnTextChanged();
            }
        }

        public override Color Color
        {
            get { return TextField.color; }
            set { TextField.color = value; }
        }

        /// <summary>
        /// This hides the text without deactivating the object.
        /// </summary>
        public override bool Enabled
        {
            get { return TextField.enabled; }
            set { TextField.enabled = value; }
        }

        protected virtual void OnTextChanged()
        {
            if (TextChanged == null) { return; }

            TextChanged(this, EventArgs.Empty);
        }
    }
}
