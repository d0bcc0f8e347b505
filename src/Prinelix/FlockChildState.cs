/*
 * Lists five states a flock member can be in, from Idle (0) to Dying (4).
 */
namespace Prinelix
{
    public enum FlockChildState : int
    {
        Idle = 0,
        Flying = 1,
        Landing = 2,
        TakingOff = 3,
        Dying = 4,
    }
}
