/*
 * A killable speared result exposing its physics and pickupable forms.
 */
namespace Prinelix
{
    public interface ISpearedInstance : IKillable
    {
        IPhysical PhysicsObject { get; }
        IPickupable PickupableObject { get; }
    }
}
