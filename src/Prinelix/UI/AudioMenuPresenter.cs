/*
 * Binds six volume sliders to the stored audio options and to matching exposed AudioMixer
 * parameters, with linear slider values passed through BravaNia.LinearToDecibel. Initialize must
 * be called with a view before Show, Hide or Apply; it fills the sliders from Options and
 * subscribes to their change events, which OnDestroy removes only if Initialize ran. Moving a
 * slider previews straight into the mixer and marks the options menu dirty, but values reach
 * Options only on Apply or the apply button, which then saves through the options menu. Hiding
 * reloads the mixer from Options, dropping any unapplied preview.
 */
using UnityEngine;
using UnityEngine.Audio;
using Prinelix.Utilities;

namespace Prinelix.UI
{
    public class AudioMenuPresenter : MonoBehaviour, IOptionPanel
    {
        /// <summary>
        /// Supplies the shared apply button, the dirty flag and Save; this panel only swaps in its
        /// click handler.
        /// </summary>
        [SerializeField]
        private OptionsMenuPresenter _optionsMenuPresenter;

        [SerializeField]
        private AudioMixer _audioMixer;

        private IAudioMenuViewAdapter _view;
        /// <summary>
        /// Guards OnDestroy so unsubscription is skipped when no view was ever bound.
        /// </summary>
        private bool _initialized;

        private void Start()
        {
            // Pushes stored volumes into the mixer at Start even if the menu is never opened,
            // without touching the view.
            LoadMixerValues();
        }

        public void Initialize(IAudioMenuViewAdapter view)
        {
            _view = view;

            SetControlsSelections();
            SetControlEvents();

            _initialized = true;
        }

        private void OnDestroy()
        {
            if (!_initialized) return;

            ClearControlEvents();
        }

        public Transform GetCategoriesContainer()
        {
            return _view.CategoriesContainer;
        }

        public void Show()
        {
            _view.Show();
            // The shared apply button is retargeted to this panel each time it is shown.
            _optionsMenuPresenter.SetApplyButtonEvent(AudioMenuApplyButton_Click);

            // Re-reads Options, discarding slider values left from an earlier visit that was never
            // applied.
            SetControlsSelections();
        }

        public void Hide()
        {
            if (!_view.Visible) return;

            // Reverts the mixer to the saved values so an unapplied preview does not outlast the
            // panel.
            LoadMixerValues();

            _view.Hide();
        }

        public void Apply()
        {
            // Same path as the apply button; the sender argument is not used.
            AudioMenuApplyButton_Click(null);
        }

        private void SetControlEvents()
        {
            _view.MasterVolumeSlider.ValueChanged += MasterVolume_Change;
            _view.MusicVolumeSlider.ValueChanged += MusicVolume_Change;
            _view.EnvironmentVolumeSlider.ValueChanged += EnvironmentVolume_Change;
            _view.EffectsVolumeSlider.ValueChanged += EffectsVolume_Change;
            _view.VoiceVolumeSlider.ValueChanged += VoiceVolume_Change;
            _view.UiVolumeSlider.ValueChanged += UIVolume_Change;
        }

        private void SetControlsSelections()
        {
            _view.MasterVolumeSlider.Value = Options.AudioSettings.MasterVolume;
            _view.MusicVolumeSlider.Value = Options.AudioSettings.MusicVolume;
            _view.EnvironmentVolumeSlider.Value = Options.AudioSettings.EnvironmentVolume;
            _view.EffectsVolumeSlider.Value = Options.AudioSettings.EffectsVolume;
            _view.VoiceVolumeSlider.Value = Options.AudioSettings.VoiceVolume;
            _view.UiVolumeSlider.Value = Options.AudioSettings.UIVolume;
            
            // Percentage labels are written directly from the values just set, then the mixer is
            // synced to Options.
            CheckVolumeSlider(_view.MasterVolumeSlider, _view.MasterVolumeSlider.Value);
            CheckVolumeSlider(_view.MusicVolumeSlider, _view.MusicVolumeSlider.Value);
            CheckVolumeSlider(_view.EnvironmentVolumeSlider, _view.EnvironmentVolumeSlider.Value);
            CheckVolumeSlider(_view.EffectsVolumeSlider, _view.EffectsVolumeSlider.Value);
            CheckVolumeSlider(_view.VoiceVolumeSlider, _view.VoiceVolumeSlider.Value);
            CheckVolumeSlider(_view.UiVolumeSlider, _view.UiVolumeSlider.Value);
            
            LoadMixerValues();
        }

        private void LoadMixerValues()
        {
            // Each name must match an exposed mixer parameter; AudioMixer.SetFloat returns false
            // and changes nothing for an unknown name.
            _audioMixer.SetFloat("MasterVolume", BravaNia.LinearToDecibel(Options.AudioSettings.MasterVolume));
            _audioMixer.SetFloat("MusicVolume", BravaNia.LinearToDecibel(Options.AudioSettings.MusicVolume));
            _audioMixer.SetFloat("EnvironmentVolume", BravaNia.LinearToDecibel(Options.AudioSettings.EnvironmentVolume));
            _audioMixer.SetFloat("EffectsVolume", BravaNia.LinearToDecibel(Options.AudioSettings.EffectsVolume));
            _audioMixer.SetFloat("VoiceVolume", BravaNia.LinearToDecibel(Options.AudioSettings.VoiceVolume));
            _audioMixer.SetFloat("UIVolume", BravaNia.LinearToDecibel(Options.AudioSettings.UIVolume));
        }

        private void ClearControlEvents()
        {
            _view.MasterVolumeSlider.ValueChanged -= MasterVolume_Change;
            _view.MusicVolumeSlider.ValueChanged -= MusicVolume_Change;
            _view.EnvironmentVolumeSlider.ValueChanged -= EnvironmentVolume_Change;
            _view.EffectsVolumeSlider.ValueChanged -= EffectsVolume_Change;
            _view.VoiceVolumeSlider.ValueChanged -= VoiceVolume_Change;
            _view.UiVolumeSlider.ValueChanged -= UIVolume_Change;
        }

        /// <summary>
        /// Copies all six slider values into Options together, so one apply stores every pending
        /// change before Save.
        /// </summary>
        private void AudioMenuApplyButton_Click(object sender)
        {
            Options.AudioSettings.MasterVolume = _view.MasterVolumeSlider.Value;
            Options.AudioSettings.MusicVolume = _view.MusicVolumeSlider.Value;
            Options.AudioSettings.EnvironmentVolume = _view.EnvironmentVolumeSlider.Value;
            Options.AudioSettings.EffectsVolume = _view.EffectsVolumeSlider.Value;
            Options.AudioSettings.VoiceVolume = _view.VoiceVolumeSlider.Value;
            Options.AudioSettings.UIVolume = _view.UiVolumeSlider.Value;
            
            _optionsMenuPresenter.Save();
        }
        
        /// <summary>
        /// Only formats the label: 0.456 becomes 45.6, shown as "46%" by the f0 format; the slider
        /// value itself is not changed.
        /// </summary>
        private void CheckVolumeSlider(ISliderViewAdapter slider, float value)
        {
            var adjustedValue = value * 100;
            slider.ValueText = $"{adjustedValue:f0}%";
        }

        /// <summary>
        /// Every volume handler takes the same three steps: label text, live mixer preview, then
        /// the dirty flag on the options menu.
        /// </summary>
        private void MasterVolume_Change(float value)
        {
            CheckVolumeSlider(_view.MasterVolumeSlider, value);
            _audioMixer.SetFloat("MasterVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void MusicVolume_Change(float value)
        {
            CheckVolumeSlider(_view.MusicVolumeSlider, value);
            _audioMixer.SetFloat("MusicVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void EnvironmentVolume_Change(float value)
        {
            CheckVolumeSlider(_view.EnvironmentVolumeSlider, value);
            _audioMixer.SetFloat("EnvironmentVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void EffectsVolume_Change(float value)
        {
            CheckVolumeSlider(_view.EffectsVolumeSlider, value);
            _audioMixer.SetFloat("EffectsVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void VoiceVolume_Change(float value)
        {
            CheckVolumeSlider(_view.VoiceVolumeSlider, value);
            _audioMixer.SetFloat("VoiceVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }

        private void UIVolume_Change(float value)
        {
            CheckVolumeSlider(_view.UiVolumeSlider, value);
            _audioMixer.SetFloat("UIVolume", BravaNia.LinearToDecibel(value));
            _optionsMenuPresenter.SetDirtySettings();
        }
    }
}
