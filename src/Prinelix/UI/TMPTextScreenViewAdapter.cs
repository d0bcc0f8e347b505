using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// Text screen whose panel is switched on and off with Show and Hide.
	/// </summary>
	public class TMPTextScreenViewAdapter : TextScreenViewAdapterBase
	{
		[SerializeField]
		private GameObject _panel = default;
		[SerializeField]
		private TMPLabelViewAdapter _headerLabel = default;

		/// <summary>
		/// Starts Visible from the panel's active state in the scene.
		/// </summary>
		private void Awake()
		{
			Visible = _panel.activeSelf;
		}

		public override void SetHeaderText(string text)
		{
			_headerLabel.Text = text;
		}

		public override void Show()
		{
			base.Show();

			_panel.SetActive(Visible);
		}

		public override void Hide()
		{
			base.Hide();

			_panel.SetActive(Visible);
		}
	}
}
