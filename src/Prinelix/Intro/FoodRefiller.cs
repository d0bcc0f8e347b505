/*
 * Turns a held food item into station supply. The item counts only when it is an
 * InteractiveObject_FOOD with Calories above zero. DoRefill also needs the station to pass
 * CanRefill, then moves all the item's servings in and consumes the item.
 */
using UnityEngine;

namespace Prinelix.Intro
{
    public class FoodRefiller : RefillerBase
    {
        #region CONSTRUCTORS
        public FoodRefiller() { }
        #endregion //CONSTRUCTORS

        #region PUBLIC TOOL FUNCTIONS
        public override string GetInteractionDescription(IHaveFuel fuelable, IBase obj)
        {
            // This checks only the held item. It does not look at the station's CanRefill state,
            // which DoRefill does check.
            InteractiveObject_FOOD foodObjct = obj as InteractiveObject_FOOD;
            if (foodObjct != null && foodObjct.Calories > 0)
            {
                return "AIRCRAFT_FOOD_REFILLER_INTERACTION_DESCRIPTION_STOCK_FOOD";
            }

            return string.Empty;
        }

        public override bool DoRefill(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(fuelable) == false && fuelable.CanRefill() == true)
            {
                InteractiveObject_FOOD foodObject = obj as InteractiveObject_FOOD;
                if (foodObject != null && foodObject.Calories > 0)
                {
                    // The item is used up whole: its Servings are passed to Refill, then set to
                    // zero and the object destroyed, and the value Refill returns is not read.
                    fuelable.Refill(foodObject.Servings);
                    foodObject.Servings = 0;
                    foodObject.Destroy();
                    return true;
                }
            }

            return false;
        }
        #endregion //PUBLIC TOOL FUNCTIONS
    }
}
