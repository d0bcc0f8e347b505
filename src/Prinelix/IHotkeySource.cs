/*
 * Exposes the IPickupable object that a hotkey source currently holds.
 */
namespace Prinelix
{
    public interface IHotkeySource
    {
        IPickupable CurrentObject { get; }
    }
}
