/*
 * Provides a developer panel, toggled with the slash key, that lists every registered prefab by
 * name. From it the local player can spawn the selected prefab or switch fly mode. Initialize must
 * run before the panel is shown, because Show, Hide and the button handlers all use the view it
 * stores. While the panel is open, the default input maps are disabled, the menu map is enabled
 * for player 0, and the cursor state is saved so Hide can restore it.
 */
using Prinelix.Developer.UI;
using Prinelix.Serialization;
using System.Linq;
using UnityEngine;

namespace Prinelix.Developer
{
	/// <summary>
	/// Testing Console for easy access to features not available in the normal developer console.
	/// </summary>
	public class TestingConsole : Singleton<TestingConsole>
	{
		public void Initialize(ITestingConsoleViewAdapter view)
		{
			//Initialize values
			_view = view;

			//Set up button events
			_view.CreatePrefabButton.Click += CreatePrefabButton_Click;
			_view.FlyModeButton.Click += FlyModeButton_Click;

			//Initialize list of all prefabs
			Prefabs.Initialize();
			// Prefabs.Initialize runs first so the reference list is filled. One list element is
			// then created per prefab, in name order, and parented without keeping its world
			// position.
			foreach (PrefabReference prefab in from p in Prefabs.PrefabReferences
											   orderby p.Prefab.name
											   select p)
			{
				//Instantiate an element UI for the prefab
				UPrefabListElement element = Instantiate(_view.PrefabListElementPrefab);
				element.transform.SetParent(_view.PrefabListContainer.transform, false);
				element.Text.text = prefab.Prefab.name;
				element.Prefab = prefab.Prefab.gameObject;
				element.Click += PrefabElementButton_Click;
			}
		}
		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Slash))
			{
				if (!_open)
				{
					Show();
				}
				else
				{
					Hide();
				}
			}
		}

		void Show()
		{
			_open = true;
			_view.Show();
			RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, false, RewiredMapCategory.Default);
			RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), true, RewiredMapCategory.Menu);
			// Saves the current cursor state so Hide can restore it exactly after the panel forces
			// a visible, confined cursor.
			_cursorLockMode = Cursor.lockState;
			_cursorVisibility = Cursor.visible;
			Cursor.lockState = CursorLockMode.Confined;
			Cursor.visible = true;
		}

		/// <summary>
		/// Guarded by _open so that a second Hide, or Close on a closed panel, does not re-enable
		/// maps or restore a stale cursor.
		/// </summary>
		void Hide()
		{
			if (_open)
			{
				_open = false;
				_view.Hide();
				RewiredUtilities.SetAndCacheMapsEnabled(Rewired.ReInput.players.GetPlayer(0), false, RewiredMapCategory.Menu);
				RewiredUtilities.SetAndCacheMapsEnabled(RewiredUtilities.Players, true, RewiredMapCategory.Default);
				Cursor.lockState = _cursorLockMode;
				Cursor.visible = _cursorVisibility;
			}
		}

		public static void Close()
		{
			if (Instance && Instance.enabled)
			{
				Instance.Hide();
			}
		}

		public void PrefabElementButton_Click(GameObject prefab)
		{
			_selectedPrefab = prefab;
		}

		public void CreatePrefabButton_Click(object sender)
		{
			if (_selectedPrefab != null)
			{
				PlayerRegistry.LocalPlayer.DeveloperMode.Create(_selectedPrefab, 0f);
			}
		}

		void FlyModeButton_Click(object sender)
		{
			// The label is set from the state before switching, so it names the resulting mode:
			// leaving fly mode shows 'FLY MODE OFF'.
			_view.FlyModeButton.Text = "FLY MODE " + (PlayerRegistry.LocalPlayer.DeveloperMode.InFlyMode ? "OFF" : "ON");
			PlayerRegistry.LocalPlayer.DeveloperMode.SwitchModes();
		}

		ITestingConsoleViewAdapter _view = null;
		GameObject _selectedPrefab = null;
		bool _open = false;
		CursorLockMode _cursorLockMode;
		bool _cursorVisibility;
	}
}
