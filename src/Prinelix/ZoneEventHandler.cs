/*
 * Delegate type for callbacks that receive a Zone.
 */
namespace Prinelix
{
	public delegate void ZoneEventHandler( Zone zone );
}
