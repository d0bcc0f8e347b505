/*
 * Declares two cut modes: Automatic is set to 0 and Manual follows as 1.
 */
namespace AmplifyImpostors
{
	public enum CutMode
	{
		Automatic = 0,
		Manual
	}
}
