/*
 * Unity view for the graphics settings tab. Awake finds the GraphicsMenuPresenter among the loaded
 * objects and passes this adapter to its Initialize. Only after that does it copy the panel
 * object's active state into Visible. Show and Hide let the base class update Visible and mirror
 * it onto that object with SetActive. The remaining members hand out twenty-one option buttons, a
 * field-of-view slider, a scroll view and the category container through the graphics view
 * interface.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public class UGraphicsMenuViewAdapter : ViewAdapterBase, IGraphicsMenuViewAdapter
	{
		private void Awake()
		{
			// FindObjectOfType returns null when no GraphicsMenuPresenter is loaded, and
			// Initialize then throws, so the presenter must be present when this Awake runs.
			var presenter = FindObjectOfType<GraphicsMenuPresenter>();
			presenter.Initialize(this);

			// Read from the scene state, so a panel authored as active starts out visible.
			Visible = _graphicsMenuGameObject.activeSelf;
		}

		[SerializeField]
		private GameObject _graphicsMenuGameObject = default;
		[SerializeField]
		private Transform _categoriesContainer = default;

		/// <summary>
		/// Among these tab views, only the graphics tab carries its own scroll view.
		/// </summary>
		[SerializeField]
		private UScrollviewViewAdapter _scrollview = default;

		/// <summary>
		/// Each serialized reference defaults to null until assigned in the inspector. An
		/// unassigned one is returned as null by its property.
		/// </summary>
		[SerializeField]
		private TMPOptionButtonViewAdapter _presetButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _resolutionButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _colorModeButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _fullScreenButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _fixedFrameRateButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _verticalSyncButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _drawDistanceButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _textureQualityButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _shadowQualityButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _billboardDensityButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _grassButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _cloudsButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _cloudsOcclusionButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _waterQualityButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _waterReflectionsButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _causticsButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _antialiasingButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _ambientOcclusionButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _bloomButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _lensEffectsButton = default;
		[SerializeField]
		private TMPOptionButtonViewAdapter _motionBlurButton = default;
		/// <summary>
		/// Field of view is a plain slider, not an option button.
		/// </summary>
		[SerializeField]
		private TMPSliderViewAdapter _fieldOfViewSlider = default;

		/// <summary>
		/// base.Show updates Visible first, and the object then takes that value rather than true,
		/// so the base class decides the final state.
		/// </summary>
		public override void Show()
		{
			base.Show();

			_graphicsMenuGameObject.SetActive(Visible);
		}

		/// <summary>
		/// Same order as Show: the base class settles Visible, and then the object follows it.
		/// </summary>
		public override void Hide()
		{
			base.Hide();

			_graphicsMenuGameObject.SetActive(Visible);
		}

		#region GraphicsMenuViewAdapter

		/// <summary>
		/// These properties return the serialized components as interfaces, without wrapping or
		/// caching them.
		/// </summary>
		public Transform CategoriesContainer => _categoriesContainer;
		public IScrollviewViewAdapter Scrollview => _scrollview;
		public IOptionButtonViewAdapter PresetButton => _presetButton;
		public IOptionButtonViewAdapter ResolutionButton => _resolutionButton;
		public IOptionButtonViewAdapter ColorModeButton => _colorModeButton;
		public IOptionButtonViewAdapter FullScreenButton => _fullScreenButton;
		public IOptionButtonViewAdapter FixedFrameRateButton => _fixedFrameRateButton;
		public IOptionButtonViewAdapter VerticalSyncButton => _verticalSyncButton;
		public IOptionButtonViewAdapter DrawDistanceButton => _drawDistanceButton;
		public IOptionButtonViewAdapter TextureQualityButton => _textureQualityButton;
		public IOptionButtonViewAdapter ShadowQualityButton => _shadowQualityButton;
		public IOptionButtonViewAdapter BillboardDensityButton => _billboardDensityButton;
		public IOptionButtonViewAdapter GrassButton => _grassButton;
		public IOptionButtonViewAdapter CloudsButton => _cloudsButton;
		public IOptionButtonViewAdapter CloudsOcclusionButton => _cloudsOcclusionButton;
		public IOptionButtonViewAdapter WaterQualityButton => _waterQualityButton;
		public IOptionButtonViewAdapter WaterReflectionsButton => _waterReflectionsButton;
		public IOptionButtonViewAdapter CausticsButton => _causticsButton;
		public IOptionButtonViewAdapter AntialiasingButton => _antialiasingButton;
		public IOptionButtonViewAdapter AmbientOcclusionButton => _ambientOcclusionButton;
		public IOptionButtonViewAdapter BloomButton => _bloomButton;
		public IOptionButtonViewAdapter LensEffectsButton => _lensEffectsButton;
		public IOptionButtonViewAdapter MotionBlurButton => _motionBlurButton;
		public ISliderViewAdapter FieldOfViewSlider => _fieldOfViewSlider;

		#endregion
	}
}
