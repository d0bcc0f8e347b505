/*
 * Options panel that exposes one slider adapter per volume channel: master, music, environment,
 * effects, voice and UI.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface IAudioMenuViewAdapter : IOptionsPanelView
	{
		// SLIDERS
		ISliderViewAdapter MasterVolumeSlider { get; }
		ISliderViewAdapter MusicVolumeSlider { get; }
		ISliderViewAdapter EnvironmentVolumeSlider { get; }
		ISliderViewAdapter EffectsVolumeSlider { get; }
		ISliderViewAdapter VoiceVolumeSlider { get; }
		ISliderViewAdapter UiVolumeSlider { get; }
	}
}
