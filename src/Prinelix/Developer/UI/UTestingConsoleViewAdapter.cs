/*
 * Unity view for the testing console. It exposes the fly-mode and create-prefab buttons, the list
 * element prefab and the container that the prefab list is built in. In Awake it passes itself to
 * the scene's TestingConsole through Initialize. Show and Hide switch the panel object and call
 * the base implementation only when the panel's active state actually changes.
 */
using UnityEngine;

using Prinelix.UI;

namespace Prinelix.Developer.UI
{
	public class UTestingConsoleViewAdapter : ViewAdapterBase, ITestingConsoleViewAdapter
	{
		[SerializeField]
		GameObject _testingConsolePanel;

		[SerializeField]
		ULabelButtonViewAdapter _flyModeButton;

		[SerializeField]
		ULabelButtonViewAdapter _createPrefabButton;

		[SerializeField]
		UPrefabListElement _prefabListElementPrefab;

		[SerializeField]
		GameObject _prefabListContainer;

		// ITestingConsoleViewAdapter Implementation ---------------------------

		public ILabelButtonViewAdapter FlyModeButton { get { return _flyModeButton; } }
		public ILabelButtonViewAdapter CreatePrefabButton { get { return _createPrefabButton; } }
		public UPrefabListElement PrefabListElementPrefab { get { return _prefabListElementPrefab; } }
		public GameObject PrefabListContainer { get { return _prefabListContainer; } }

		// Unity Callbacks -----------------------------------------------------

		private void Awake()
		{
			// FindObjectOfType returns the first active TestingConsole, and Initialize runs during
			// this Awake, so that console must already exist and be active at this point.
			TestingConsole testingConsole = GameObject.FindObjectOfType<TestingConsole>();
			testingConsole.Initialize(this);
		}

		public override void Show()
		{
			if (!_testingConsolePanel.activeSelf)
			{
				_testingConsolePanel.SetActive(true);
				base.Show();
			}
		}

		public override void Hide()
		{
			if (_testingConsolePanel.activeSelf)
			{
				_testingConsolePanel.SetActive(false);
				base.Hide();
			}
		}
	}
}
