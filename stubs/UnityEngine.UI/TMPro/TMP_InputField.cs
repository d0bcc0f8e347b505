// Stand-in for TMPro.TMP_InputField (TextMesh Pro): an editable text field; text set by code, no keyboard editing.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A TextMesh Pro text field with a character limit and change/end-edit events.</summary>
    public class TMP_InputField : Selectable
    {
        /// <summary>The event raised with the text after each change.</summary>
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        /// <summary>The event raised with the text when editing ends.</summary>
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = string.Empty;
        [SerializeField]
        private int m_CharacterLimit;
        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        /// <summary>
        /// The text. A new value is cut to <see cref="characterLimit"/> (when above 0) and raises
        /// <see cref="onValueChanged"/>.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                {
                    return;
                }
                string newText = value ?? string.Empty;
                if (m_CharacterLimit > 0 && newText.Length > m_CharacterLimit)
                {
                    newText = newText.Substring(0, m_CharacterLimit);
                }
                m_Text = newText;
                if (m_OnValueChanged != null)
                {
                    m_OnValueChanged.Invoke(m_Text);
                }
            }
        }

        /// <summary>The most characters the text may hold; 0 means no limit.</summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }
    }
}
