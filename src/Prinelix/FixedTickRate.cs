/*
 * Values double as the named rate halves: Full 1, Half 2, Quarter 4.
 */
namespace Prinelix
{
    public enum FixedTickRate : int
    {
        Full = 1,
        Half = 2,
        Quarter = 4,
    }
}
