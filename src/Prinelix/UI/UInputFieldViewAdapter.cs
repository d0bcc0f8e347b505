/*
 * Wraps a Unity InputField so its text, character limit and events reach the shared input-field
 * adapter logic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    [RequireComponent(typeof(InputField))]
    public class UInputFieldViewAdapter : InputFieldViewAdapterBase<InputField>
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
        /// Only runtime listeners are cleared before subscribing, so a second Awake cannot register
        /// the handlers twice; Inspector-set listeners stay. The end-of-edit event is routed to
        /// OnKeyDown.
        /// </summary>
        private void Awake()
        {
            InputField.onValueChanged.RemoveAllListeners();
            InputField.onValueChanged.AddListener(OnValueChanged);
            InputField.onEndEdit.RemoveAllListeners();
            InputField.onEndEdit.AddListener(OnKeyDown);
        }

        /// <summary>
        /// Listeners are dropped and the event fields nulled before the base cleanup runs.
        /// </summary>
        protected override void OnDestroy()
        {
            InputField.onValueChanged.RemoveAllListeners();
            InputField.onValueChanged = null;
            InputField.onEndEdit.RemoveAllListeners();
            InputField.onEndEdit = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Runs the base selection first, then gives focus to the Unity field itself.
        /// </summary>
        public override void Select()
        {
            base.Select();
            InputField.Select();
        }
    }
}
