/*
 * A base object holding an array of Door parts with settable opened and opening flags.
 */
namespace Prinelix
{
    public interface IDoor : IBase
    {
        Door[] Doors { get; }
        bool IsOpened { get; set; }
        bool IsOpening { get; set; }
    }
}
