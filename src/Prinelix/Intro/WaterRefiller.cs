/*
 * Stocks a station with water from a container and keeps the container. Items count when their
 * InteractiveType is a water bottle, water skin or coconut flask. DoRefill also needs the station
 * to pass CanRefill and the item to be an InteractiveObject_FOOD; it then moves all the servings
 * in and empties the container.
 */
using UnityEngine;

namespace Prinelix.Intro
{
    public class WaterRefiller : RefillerBase
    {
        #region CONSTRUCTORS
        public WaterRefiller() { }
        #endregion //CONSTRUCTORS

        #region PUBLIC TOOL FUNCTIONS
        /// <summary>
        /// Checks only the item's type, not the station or the item's class.
        /// </summary>
        public override string GetInteractionDescription(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(obj) == true)
            {
                return string.Empty;
            }

            return IsRefillable(obj) ?
                "AIRCRAFT_WATER_REFILLER_INTERACTION_DESCRIPTION_STOCK_WATER" :
                string.Empty;
        }

        public override bool DoRefill(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(fuelable) == false && fuelable.CanRefill() == true)
            {
                // The prompt does not need this cast. A container of the right type that is not an
                // InteractiveObject_FOOD shows the prompt but is refused here.
                InteractiveObject_FOOD foodObject = obj as InteractiveObject_FOOD;
                if (foodObject != null && IsRefillable(foodObject))
                {
                    fuelable.Refill(foodObject.Servings);
                    // The servings are set to zero but the object is not destroyed, so the empty
                    // container stays with the player.
                    foodObject.Servings = 0;
                    return true;
                }
            }

            return false;
        }
        #endregion //PUBLIC TOOL FUNCTIONS

        #region PRIVATE TOOL FUNCTIONS
        /// <summary>
        /// Reads CraftingType without a null check; both callers rule out a null or destroyed item
        /// first.
        /// </summary>
        private bool IsRefillable(IBase obj)
        {
            return obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_BOTTLE ||
                    obj.CraftingType.InteractiveType == InteractiveType.FOOD_WATER_SKIN ||
                    obj.CraftingType.InteractiveType == InteractiveType.FOOD_COCONUT_FLASK;
        }
        #endregion //PRIVATE TOOL FUNCTIONS
    }
}
