/*
 * A fuel holder with capacity and current level; Refill takes available fuel and returns a float.
 */
namespace Prinelix
{
    public interface IHaveFuel
    {
        float FuelCapacity { get; }
        float Fuel { get; }

        float Refill(float availableFuel);
    }
}
