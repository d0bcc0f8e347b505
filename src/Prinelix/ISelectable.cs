/*
 * A base object exposing its global Selecting instance.
 */
namespace Prinelix
{
    public interface ISelectable : IBase
    {
        global::Selecting Selecting { get; }
    }
}
