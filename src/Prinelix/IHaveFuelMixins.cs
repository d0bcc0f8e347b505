/*
 * Reports that a fuel holder can take more fuel only while it is below capacity.
 */
namespace Prinelix
{
    public static class IHaveFuelMixins
    {
        public static bool CanRefill(this IHaveFuel fuelable)
        {
            return fuelable.Fuel < fuelable.FuelCapacity;
        }
    }
}
