/*
 * Names three distribution modes: Random 0, Even 1 and Radial 2.
 */
namespace Prinelix
{
    public enum DistributionType : int
    {
        Random = 0,
        Even = 1,
        Radial = 2,
    }
}
