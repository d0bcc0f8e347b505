/*
 * Exposes an object's Splitting instance.
 */
namespace Prinelix
{
    public interface ISplittable
    {
        Splitting Splitting { get; }
    }
}
