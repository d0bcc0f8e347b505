/*
 * Refuels a station from a jerrycan. Both methods use the same gate: the station exists and can
 * refill, and the item exists, is typed TOOLS_JERRYCAN, is an InteractiveObject_FUELCAN and has
 * fuel above zero. If the gate passes, GetInteractionDescription returns the refuel prompt key and
 * DoRefill hands the station to the can's Fill. Otherwise the first returns an empty string and
 * the second returns false.
 */
using UnityEngine;

namespace Prinelix.Intro
{
    public class FuelRefiller : RefillerBase
    {
        #region CONSTRUCTORS
        public FuelRefiller() { }
        #endregion //CONSTRUCTORS

        #region PUBLIC TOOL FUNCTIONS
        public override string GetInteractionDescription(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(fuelable) == false && fuelable.CanRefill() == true)
            {
                // The type tag and the cast both have to pass. An item tagged as a jerrycan that
                // is not an InteractiveObject_FUELCAN gets no prompt, and neither does a can at
                // exactly 0 fuel.
                if (!Utilities.BravaNia.IsNullOrDestroyed(obj) &&
                    obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
                {
                    InteractiveObject_FUELCAN fuelCan = obj as InteractiveObject_FUELCAN;
                    if (fuelCan != null && fuelCan.Fuel > 0.0f)
                    {
                        return "AIRCRAFT_FUEL_REFILLER_INTERACTION_DESCRIPTION_REFILL_PLANE";
                    }
                }
            }

            return string.Empty;
        }

        public override bool DoRefill(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(fuelable) == false && fuelable.CanRefill() == true)
            {
                if (!Utilities.BravaNia.IsNullOrDestroyed(obj) &&
                    obj.CraftingType.InteractiveType == InteractiveType.TOOLS_JERRYCAN)
                {
                    InteractiveObject_FUELCAN fuelCan = obj as InteractiveObject_FUELCAN;
                    if (fuelCan != null && fuelCan.Fuel > 0.0f)
                    {
                        // The can's Fill decides how much fuel moves; this method does not call
                        // the station's Refill itself.
                        fuelCan.Fill(fuelable);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion //PUBLIC TOOL FUNCTIONS
    }
}
