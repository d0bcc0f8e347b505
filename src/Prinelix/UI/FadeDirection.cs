/*
 * Fade direction, In or Out. In is value 0 and the default.
 */
namespace Prinelix.UI
{
	public enum FadeDirection
	{
		In,
		Out,
	}
}
