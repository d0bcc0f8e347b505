/*
 * Intro interaction steps from CheckSystems to TakeOff, numbered implicitly from 0 in declaration
 * order.
 */
namespace Prinelix.Intro
{
	public enum InteractionSequence
	{
		CheckSystems,
		StartEngine,
		CloseCockpit,
		EngageRail,
		EngageEngine,
		TakeOff,
	}
}
