/*
 * Orders fish sizes from Small at 0 up to ExtraLarge at 3.
 */
namespace Prinelix
{
    public enum FishSize : int
    {
        Small = 0,
        Medium = 1,
        Large = 2,
        ExtraLarge = 3,
    }
}
