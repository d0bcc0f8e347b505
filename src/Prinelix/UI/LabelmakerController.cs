/*
 * Lets the player rename an object through an input dialogue. Show opens a dialogue prefilled with
 * the object's localized name in uppercase, switches input from the default maps to the dialogue
 * maps and freezes mouse look. Each edit is uppercased and cached in _renamed. Accepting the
 * dialogue or pressing Return calls Rename, which writes the name back and then calls Hide; Hide
 * destroys the dialogue, restores the default input maps and the camera, and refreshes the player
 * UI. SetPlayer must be called before Show or Hide, since both use _player.
 */
using Prinelix.Language;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.UI;
namespace Prinelix.UI
{
	public class LabelmakerController : ControllerBase, INeedPlayerComponent
    {
        private IPlayer _player;
		private DialogueBoxViewAdapter _dialogue;
		private BaseObject _currentObject;
		private string _renamed;
		public IPlayer Player
		{
			get
            {
				return this._player;
			}
		}
		public override void SetView(ViewAdapterBase view)
		{
		}
		public void SetPlayer(IPlayer player)
		{
			this._player = player;
		}
		public void Show(IBase obj)
		{
			// A non-BaseObject argument casts to null, so Show returns before any input or camera
			// change.
			this._currentObject = (obj as BaseObject);
			if (this._currentObject.IsNullOrDestroyed())
			{
				return;
			}
			RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, true, RewiredMapCategory.Dialogue);
			RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, false, RewiredMapCategory.Default);
			this._player.PlayerCamera.MouseLook.Freeze(true);
			this._dialogue = DialogueBox.Show(this._player.Input, "LABELMAKER_DB_TITLE", string.Empty, DialogueButton.OkCancel, DialogueIcon.None, DialogueType.Input);
			this._dialogue.InputField.CharacterLimit = 20;
			this._dialogue.InputField.Text = Localization.GetLanguageHandler().LocalizeMany(this._currentObject.DisplayName, ' ').ToUpper();
			this._dialogue.InputField.ValueChanged += this.DialogueInputField_ValueChanged;
			this._dialogue.InputField.KeyDown += this.DialogueInputField_KeyDown;
			this._dialogue.Accept += this.Rename;
			this._dialogue.Decline += this.Hide;
			// Seeds _renamed with the prefilled text, so accepting without editing changes
			// nothing.
			this._renamed = this._dialogue.InputField.Text;
		}
		public void Hide()
		{
			if (this._dialogue != null)
			{
				this._dialogue.InputField.ValueChanged -= this.DialogueInputField_ValueChanged;
				this._dialogue.InputField.KeyDown -= this.DialogueInputField_KeyDown;
				this._dialogue.Destroy();
			}
			RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, false, RewiredMapCategory.Dialogue);
			RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, true, RewiredMapCategory.Default);
			this._player.PlayerCamera.MouseLook.Freeze(false);
			this._player.PlayerUI.Refresh(RefreshUIMode.Refresh);
		}
		private void DialogueInputField_ValueChanged(string value)
		{
			this._dialogue.InputField.Text = value.ToUpper();
			this._renamed = this._dialogue.InputField.Text;
		}
		private void DialogueInputField_KeyDown(string value)
		{
			if (Input.GetKey(KeyCode.Return))
			{
				this.Rename();
			}
		}
		private void Rename()
		{
			if (!string.IsNullOrEmpty(this._renamed))
			{
				string text = Localization.GetLanguageHandler().LocalizeMany(this._currentObject.DisplayName, ' ').ToUpper();
				// The prefilled text is uppercased, so an unedited "Crate" shows as "CRATE";
				// ignoring case keeps that from being written back as a rename.
				if (!text.Equals(this._renamed, global::System.StringComparison.InvariantCultureIgnoreCase))
				{
					this._currentObject.DisplayName = this._renamed;
				}
			}
			this.Hide();
		}
	}
}
