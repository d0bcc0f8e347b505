/*
 * List entry that turns a UI button click into a Click event carrying the Prefab assigned to this
 * element. Awake replaces every listener on the button with the parameterless OnClick, which
 * forwards Prefab. OnDestroy drops all event subscribers and all button listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.Developer.UI
{
	public class UPrefabListElement : MonoBehaviour
	{
		// Events --------------------------------------------------------------

		public event GameObjectEventHandler Click;
		protected virtual void OnClick(GameObject go)
		{
			if (Click != null) Click(go);
		}

		// Unity Members -------------------------------------------------------

		public Text Text;
		public Button Button;

		public GameObject Prefab;

		// Unity Callbacks -----------------------------------------------------

		private void Awake()
		{
			Button.onClick.RemoveAllListeners();
			Button.onClick.AddListener(OnClick);
		}

		private void OnDestroy()
		{
			Click = null;

			Button.onClick.RemoveAllListeners();
			Button.onClick = null;
		}

		// UI Callbacks (sender doesn't pass through) --------------------------

		void OnClick() { OnClick(Prefab); }
	}
}
