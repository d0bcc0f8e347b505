/*
 * A storable item that also supplies a display name and a description.
 */
namespace Prinelix
{
    public interface IDisplayableStorable : IStorable
    {
        string GetDisplayName();
        string GetDescription();
    }
}
