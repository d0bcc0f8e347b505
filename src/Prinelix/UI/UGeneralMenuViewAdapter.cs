/*
 * Unity view for the general settings tab. Awake locates the GeneralMenuPresenter in the scene and
 * initializes it with this adapter, then reads the panel object's active state into Visible. Show
 * and Hide let the base class change Visible and copy the result onto the panel object. Seven
 * option buttons, one option slider and the category container are exposed through the general
 * view interface.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public class UGeneralMenuViewAdapter : ViewAdapterBase, IGeneralMenuViewAdapter
	{
		private void Awake()
		{
			var presenter = FindObjectOfType<GeneralMenuPresenter>();
			presenter.Initialize(this);

			// Runs after presenter.Initialize, so anything Initialize reads from Visible sees the
			// value from before this sync.
			Visible = _generalMenuPanel.activeSelf;
		}

		[SerializeField]
		private GameObject _generalMenuPanel = default;
		[SerializeField]
		private Transform _categoriesContainer = default;

        [SerializeField]
		private TMPOptionButtonViewAdapter _hudInformationButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _crosshairButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _highlightingButton = default;
        [SerializeField]
        private TMPOptionButtonViewAdapter _temperatureUnitsButton = default;
        [SerializeField]
		private TMPOptionButtonViewAdapter _tutorialButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _cameraViewModeButton = default;
		/// <summary>
		/// Ocean rotation uses an option slider, a different type from the plain sliders used on
		/// the audio and graphics tabs.
		/// </summary>
		[SerializeField]
		private TMPOptionSliderViewAdapter _oceanRotationSlider = default;
        [SerializeField]
        private TMPOptionButtonViewAdapter _languageButton = default;

        /// <summary>
        /// The panel is set to whatever base.Show left in Visible, not forced to true.
        /// </summary>
        public override void Show()
		{
			base.Show();

			_generalMenuPanel.SetActive(Visible);
		}

		public override void Hide()
		{
			base.Hide();

			_generalMenuPanel.SetActive(Visible);
		}

		#region GeneralMenuViewAdapter

		public Transform CategoriesContainer => _categoriesContainer;
		public IOptionButtonViewAdapter HudInformationButton => _hudInformationButton;
		public IOptionButtonViewAdapter CrosshairButton => _crosshairButton;
		public IOptionButtonViewAdapter HighlightingButton => _highlightingButton;
		public IOptionButtonViewAdapter TemperatureUnitsButton => _temperatureUnitsButton;
		public IOptionButtonViewAdapter TutorialButton => _tutorialButton;
		public IOptionButtonViewAdapter CameraViewModeButton => _cameraViewModeButton;
		public IOptionSliderViewAdapter OceanRotationSlider => _oceanRotationSlider;
        public IOptionButtonViewAdapter LanguageButton => _languageButton;

        #endregion
    }
}
