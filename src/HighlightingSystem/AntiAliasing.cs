/*
 * Five choices: QualitySettings is zero, followed by Disabled and then 2x, 4x and 8x MSAA.
 */
namespace HighlightingSystem {

	public enum AntiAliasing { QualitySettings, Disabled, MSAA2x, MSAA4x, MSAA8x }

}
