/*
 * Checks and performs reloading with a pickupable, exposing its reload animation and reloaded
 * state.
 */
namespace Prinelix
{
    public interface IReloadable
    {
        AnimationType ReloadAnimation { get; }
        bool Reloaded { get; }

        bool CanReloadWith(IPickupable pickupable);
        void Reload(IPickupable pickupable);
    }
}
