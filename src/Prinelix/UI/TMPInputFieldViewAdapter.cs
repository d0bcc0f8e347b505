using TMPro;
using UnityEngine;

namespace Prinelix.UI
{
    [RequireComponent(typeof(TMP_InputField))]
    public class TMPInputFieldViewAdapter : InputFieldViewAdapterBase<TMP_InputField>
    {
        public override string Text
        {
            get { return InputField.text; }
            set { InputField.text = value; }
        }

        public override int CharacterLimit
        {
            get { return InputField.characterLimit; }
            set { InputField.characterLimit = value; }
        }

        /// <summary>
        /// Clearing first makes this adapter the only runtime listener, so a repeated Awake does
        /// not register its handlers twice. The end of editing is reported through OnKeyDown.
        /// </summary>
        private void Awake()
        {
            InputField.onValueChanged.RemoveAllListeners();
            InputField.onValueChanged.AddListener(OnValueChanged);
            InputField.onEndEdit.RemoveAllListeners();
            InputField.onEndEdit.AddListener(OnKeyDown);
        }

        protected override void OnDestroy()
        {
            InputField.onValueChanged.RemoveAllListeners();
            InputField.onEndEdit.RemoveAllListeners();
            base.OnDestroy();
        }

        public override void Select()
        {
            base.Select();
            InputField.Select();
        }
    }
}
