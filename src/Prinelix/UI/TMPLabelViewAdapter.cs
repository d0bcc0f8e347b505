using System;
using TMPro;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// A TextMesh Pro text is required on the same object, and every property forwards to it.
    /// TextChanged is raised when Text is set to a different string.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TMPLabelViewAdapter : LabelViewAdapterBase<TextMeshProUGUI>
    {
        public event Action<ILabelViewAdapter, EventArgs> TextChanged;

        public override string Text
        {
            get { return TextField.text; }
            set
            {
                if (TextField.text == value) { return; }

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
