/*
 * Graphics options panel whose settings are grouped into preset, display, quality, water and
 * post-effect sections and reached through a scroll view. Every setting is an
 * IOptionButtonViewAdapter except field of view, which is a plain ISliderViewAdapter rather than
 * an option slider. Code that handles the option buttons generically has to deal with that slider
 * separately, because it shares no option-widget interface with them.
 */
namespace Prinelix.UI
{
	public interface IGraphicsMenuViewAdapter : IOptionsPanelView
	{
		// NAVIGATION
		IScrollviewViewAdapter Scrollview { get; }

		// PRESETS
		IOptionButtonViewAdapter PresetButton { get; }

		// DISPLAY SETTINGS
		IOptionButtonViewAdapter ResolutionButton { get; }
		IOptionButtonViewAdapter FullScreenButton { get; }
		IOptionButtonViewAdapter FixedFrameRateButton { get; }
		IOptionButtonViewAdapter VerticalSyncButton { get; }
		IOptionButtonViewAdapter ColorModeButton { get; }

		// QUALITY SETTINGS
		IOptionButtonViewAdapter DrawDistanceButton { get; }
		IOptionButtonViewAdapter TextureQualityButton { get; }
		IOptionButtonViewAdapter ShadowQualityButton { get; }
		IOptionButtonViewAdapter BillboardDensityButton { get; }
		IOptionButtonViewAdapter GrassButton { get; }
		IOptionButtonViewAdapter CloudsButton { get; }

		// WATER
		IOptionButtonViewAdapter WaterQualityButton { get; }
		IOptionButtonViewAdapter WaterReflectionsButton { get; }
		IOptionButtonViewAdapter CausticsButton { get; }

		// POST EFFECTS
		IOptionButtonViewAdapter AntialiasingButton { get; }
		IOptionButtonViewAdapter AmbientOcclusionButton { get; }
		IOptionButtonViewAdapter BloomButton { get; }
		IOptionButtonViewAdapter LensEffectsButton { get; }
		IOptionButtonViewAdapter MotionBlurButton { get; }

		// FIELD OF VIEW
		ISliderViewAdapter FieldOfViewSlider { get; }
	}
}
