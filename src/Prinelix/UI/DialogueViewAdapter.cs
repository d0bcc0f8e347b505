/*
 * Toggles a serialized dialogue panel and calls the base Show or Hide only when the panel's active
 * state changes. It also exposes a container and a prefab as public fields.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class DialogueViewAdapter : ViewAdapterBase
	{
		[SerializeField]
		private GameObject _dialoguePanel;

		public GameObject DialogueContainer;

		public GameObject DialoguePrefab;

		public override void Show()
		{
			if (!this._dialoguePanel.activeSelf)
			{
				this._dialoguePanel.SetActive(true);
				base.Show();
			}
		}

		public override void Hide()
		{
			if (this._dialoguePanel.activeSelf)
			{
				this._dialoguePanel.SetActive(false);
				base.Hide();
			}
		}
	}
}
