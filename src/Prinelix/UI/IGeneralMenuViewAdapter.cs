/*
 * General options panel with option buttons for HUD information, crosshair, highlighting,
 * temperature units, tutorial, camera view mode and language. Ocean rotation is an
 * IOptionSliderViewAdapter instead.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface IGeneralMenuViewAdapter : IOptionsPanelView
	{
		// GAMEPLAY OPTIONS
		IOptionButtonViewAdapter HudInformationButton { get; }
		IOptionButtonViewAdapter CrosshairButton { get; }
		IOptionButtonViewAdapter HighlightingButton { get; }
		IOptionButtonViewAdapter TemperatureUnitsButton { get; }
		IOptionButtonViewAdapter TutorialButton { get; }
		IOptionButtonViewAdapter CameraViewModeButton { get; }
		IOptionSliderViewAdapter OceanRotationSlider { get; }
		IOptionButtonViewAdapter LanguageButton { get; }
	}
}
