/*
 * None is 0, so an unset field means no species; Bat is 1 and Seagull is 2.
 */
namespace Prinelix
{
    public enum FlockSpecies : int
    {
        None = 0,
        Bat = 1,
        Seagull = 2,
    }
}
