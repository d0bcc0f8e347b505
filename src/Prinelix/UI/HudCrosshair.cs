/*
 * Crosshair states DEFAULT and INTERACTING, with DEFAULT as implicit value 0.
 */
namespace Prinelix.UI
{
	public enum HudCrosshair
	{
       DEFAULT,
       INTERACTING,
	}
}
