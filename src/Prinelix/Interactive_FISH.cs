namespace Prinelix
{
    /// <summary>
    /// A caught fish as an item; like other carcasses it is skinned for its meat.
    /// </summary>
    public class Interactive_FISH : Interactive_SKINNABLE
    {
    }
}
