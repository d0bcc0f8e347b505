/*
 * A base object that exposes its VehicleMovementBase instance.
 */
namespace Prinelix
{
    public interface IVehicle : IBase
    {
        VehicleMovementBase VehicleMovement { get; }
    }
}
