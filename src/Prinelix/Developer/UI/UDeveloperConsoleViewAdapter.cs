/*
 * Unity view for the developer console. It exposes its serialized output label, scrollbar and
 * input field through IDeveloperConsoleViewAdapter and, in Awake, hands itself to the first
 * DeveloperConsolePresenter found in the scene. Show and Hide toggle the canvas object and call
 * the base implementation only when its active state actually changes, so repeated calls do not
 * run the base logic twice.
 */
using UnityEngine;

using Prinelix.UI;

namespace Prinelix.Developer.UI
{
	public class UDeveloperConsoleViewAdapter : ViewAdapterBase, IDeveloperConsoleViewAdapter
	{
		[SerializeField]
		GameObject _consoleCanvasGameObject;

		[SerializeField]
		ULabelViewAdapter _outputLabel;

		[SerializeField]
		UScrollbarViewAdapter _scrollbar;

		[SerializeField]
		UInputFieldViewAdapter _inputField;

		// IDeveloperConsoleView Implementation --------------------------------

		public ILabelViewAdapter OutputLabel { get { return _outputLabel; } }
		public IScrollbarViewAdapter Scrollbar { get { return _scrollbar; } }
		public IInputFieldViewAdapter InputField { get { return _inputField; } }

		// Unity Callbacks -----------------------------------------------------

		private void Awake()
		{
			var presenter = FindObjectOfType<DeveloperConsolePresenter>();
			presenter.Initialize(this);
		}

		public override void Show()
		{
			if (!_consoleCanvasGameObject.activeSelf)
			{
				_consoleCanvasGameObject.SetActive(true);
				base.Show();
			}
		}

		public override void Hide()
		{
			if (_consoleCanvasGameObject.activeSelf)
			{
				_consoleCanvasGameObject.SetActive(false);
				base.Hide();
			}
		}
	}
}
