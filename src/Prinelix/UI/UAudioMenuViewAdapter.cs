/*
 * Unity view for the audio settings tab. Awake finds the AudioMenuPresenter in the scene, hands
 * this adapter to it, and then copies its panel object's active state into Visible. Show and Hide
 * let the base class update Visible and then mirror it onto that object. The properties expose six
 * volume sliders and the category container through the audio view interface.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class UAudioMenuViewAdapter : ViewAdapterBase, IAudioMenuViewAdapter
	{
		private void Awake()
		{
			// FindObjectOfType returns null when no such presenter is loaded, and the next call
			// then throws.
			var presenter = FindObjectOfType<AudioMenuPresenter>();
			presenter.Initialize(this);

			Visible = _audioMenuGameObject.activeSelf;
		}

		[SerializeField]
		private GameObject _audioMenuGameObject = default;
		[SerializeField]
		private Transform _categoriesContainer = default;

		[SerializeField]
		private TMPSliderViewAdapter _masterVolumeSlider = default;
		[SerializeField]
		private TMPSliderViewAdapter _musicVolumeSlider = default;
		[SerializeField]
		private TMPSliderViewAdapter _environmentVolumeSlider = default;
		[SerializeField]
		private TMPSliderViewAdapter _effectsVolumeSlider = default;
		[SerializeField]
		private TMPSliderViewAdapter _voiceVolumeSlider = default;
		[SerializeField]
		private TMPSliderViewAdapter _uiVolumeSlider = default;

		public override void Show()
		{
			base.Show();

			_audioMenuGameObject.SetActive(Visible);
		}

		public override void Hide()
		{
			base.Hide();

			_audioMenuGameObject.SetActive(Visible);
		}

		#region AudioMenuViewAdapter

		public Transform CategoriesContainer => _categoriesContainer;
		public ISliderViewAdapter MasterVolumeSlider => _masterVolumeSlider;
		public ISliderViewAdapter MusicVolumeSlider => _musicVolumeSlider;
		public ISliderViewAdapter EnvironmentVolumeSlider => _environmentVolumeSlider;
		public ISliderViewAdapter EffectsVolumeSlider => _effectsVolumeSlider;
		public ISliderViewAdapter VoiceVolumeSlider => _voiceVolumeSlider;
		public ISliderViewAdapter UiVolumeSlider => _uiVolumeSlider;

		#endregion
	}
}
