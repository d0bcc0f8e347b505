/*
 * Names two bounds shapes, with Sphere as 0 and Circle as 1.
 */
namespace Prinelix
{
    public enum BoundsType : int
    {
        Sphere = 0,
        Circle = 1,
    }
}
