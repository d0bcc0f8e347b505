/*
 * Unity about panel that mirrors the base Visible flag onto a scene object and exposes the
 * transform holding the category entries.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class UAboutView : AboutMenuView
	{
		public override Transform CategoriesContainer => _categoriesContainer;

		[SerializeField]
		private GameObject _panel = default;
		[SerializeField]
		private Transform _categoriesContainer = default;

		private void Awake()
		{
			Visible = _panel.activeSelf;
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
