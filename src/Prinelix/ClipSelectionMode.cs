/*
 * Chooses whether clips are picked at random (0) or in order (1).
 */
namespace Prinelix
{
    public enum ClipSelectionMode : int
    {
        Random = 0,
        InOrder = 1,
    }
}
