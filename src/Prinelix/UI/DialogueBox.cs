/*
 * Shows dialogue boxes by instantiating a DialogueBoxViewAdapter prefab under a container object
 * and filling in its title, message, icon, type, buttons and input player. The first DialogueBox
 * to run Awake registers itself as the static instance. The public static Show and ShowAdditive
 * methods forward to that instance and return null when none has registered. Show destroys every
 * existing box first. ShowAdditive hides the current box and keeps it as PreviousDialogueBox
 * instead of destroying it.
 */
using UnityEngine;
using UnityEngine.UI;


using Rewired;

using Prinelix.UI;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    using Player = Rewired.Player;
    public class DialogueBox : MonoBehaviour
    {
        static DialogueBox _Instance;
        [SerializeField]
        DialogueBoxViewAdapter _dialoguePrefab;
        [SerializeField]
        GameObject _dialogueContainer;
        /// <summary>
        /// This is static and holds the most recently created box, which ActiveDialogueBox exposes;
        /// each show replaces it.
        /// </summary>
        static DialogueBoxViewAdapter _activeDialogueBox;
        public static bool Notifying
        {
            get
            {
                // Counts every child of the container, including boxes that ShowAdditive has only
                // deactivated, so a hidden earlier box still makes this true.
                if (_Instance != null)
                    return _Instance._dialogueContainer.transform.childCount > 0;
                else
                    return false;
            }
        }
        public static DialogueBoxViewAdapter ActiveDialogueBox { get { return _activeDialogueBox; } }
        public static DialogueBoxViewAdapter PreviousDialogueBox { get; private set; }

        void Awake()
        {
            // Later duplicates are handed to BravaNia.Destroy and never replace the registered
            // instance.
            if (_Instance)
            {
                BravaNia.Destroy(this);
                return;
            }

            _Instance = this;
        }

        DialogueBoxViewAdapter _Show(Player input, string title, string message, DialogueButton buttons, DialogueIcon icon, DialogueType type, bool keepCurrent)
        {
            if (!keepCurrent)
            {
                BravaNia.DestroyAllChildren(_dialogueContainer.transform);
            }
            else
            {
                // Only one earlier box is remembered. The older PreviousDialogueBox is deactivated
                // and then overwritten, but it stays as an inactive child of the container.
                if (PreviousDialogueBox && PreviousDialogueBox != null)
                    PreviousDialogueBox.gameObject.SetActive(false);
                if (_activeDialogueBox && _activeDialogueBox != null)
                {
                    _activeDialogueBox.gameObject.SetActive(false);
                    PreviousDialogueBox = _activeDialogueBox;
                }
            }

            // The box is created and configured inside a UserInterfaceContext built from the
            // player's input, and the context is disposed once this setup block ends.
            using (new UserInterfaceContext(input.GetUserInterfaceFromInput()))
            {
                _activeDialogueBox = Instantiate(_dialoguePrefab) as DialogueBoxViewAdapter;
                _activeDialogueBox.transform.SetParent(_dialogueContainer.transform, false);

                _activeDialogueBox.Title.Text = title;
                _activeDialogueBox.Message.Text = message;

                _activeDialogueBox.SetIcon(icon);
                _activeDialogueBox.SetType(type);
                _activeDialogueBox.SetButtons(buttons);
                _activeDialogueBox.SetInput(input);
            }

            return _activeDialogueBox;
        }

        DialogueBoxViewAdapter _Show(Player input, string title, string message, string action1, string action2, string action3,
            DialogueButton buttons, DialogueIcon icon, DialogueType type)
        {
            // The custom-action variant always clears the container and has no additive form.
            BravaNia.DestroyAllChildren(_dialogueContainer.transform);

            using (new UserInterfaceContext(input.GetUserInterfaceFromInput()))
            {
                _activeDialogueBox = Instantiate(_dialoguePrefab) as DialogueBoxViewAdapter;
                _activeDialogueBox.transform.SetParent(_dialogueContainer.transform, false);

                _activeDialogueBox.Title.Text = title;
                _activeDialogueBox.Message.Text = message;

                // The three action labels are set before SetButtons, which is called here with
                // DialogueButton.Custom by the public overload.
                _activeDialogueBox.Action1 = action1;
                _activeDialogueBox.Action2 = action2;
                _activeDialogueBox.Action3 = action3;

                _activeDialogueBox.SetIcon(icon);
                _activeDialogueBox.SetType(type);
                _activeDialogueBox.SetButtons(buttons);
                _activeDialogueBox.SetInput(input);
            }

            return _activeDialogueBox;
        }

        public static DialogueBoxViewAdapter ShowAdditive(Player input, string title, string message, DialogueButton buttons = DialogueButton.Ok, DialogueIcon icon = DialogueIcon.None, DialogueType type = DialogueType.Base)
        {
            // Returns null only when no DialogueBox has registered; otherwise it returns the newly
            // created box.
            return ReferenceEquals(_Instance, null) ? null : _Instance._Show(input, title, message, buttons, icon, type, true);
        }
        public static DialogueBoxViewAdapter Show(Player input, string title, string message, DialogueButton buttons = DialogueButton.Ok, DialogueIcon icon = DialogueIcon.None, DialogueType type = DialogueType.Base)
        {
            return ReferenceEquals(_Instance, null) ? null : _Instance._Show(input, title, message, buttons, icon, type, false);
        }
        public static DialogueBoxViewAdapter Show(Player input, string title, string message, string action1, string action2, string action3,
            DialogueIcon icon = DialogueIcon.None, DialogueType type = DialogueType.Base)
        {
            return ReferenceEquals(_Instance, null) ? null : _Instance._Show(input, title, message, action1, action2, action3, DialogueButton.Custom, icon, type);
        }
    }
}
