/*
 * Repairs a station with one specific part. Both methods accept an item only when its CraftingType
 * equals the configured _partRequired. DoRefill also needs the station to exist and pass
 * CanRefill, then asks for a full refill and destroys the part. The required type is exposed both
 * as a property and through ICraftingTypeProvider.
 */
using UnityEngine;

using Prinelix.Crafting;

namespace Prinelix.Intro
{
    public class PartRefiller : RefillerBase, ICraftingTypeProvider
    {
        #region FIELDS
        /// <summary>
        /// Compared with == against the held item's CraftingType; both the prompt and the repair
        /// depend on it.
        /// </summary>
        [UnityEngine.SerializeField]
        private CraftingType _partRequired;
        #endregion //FIELDS

        #region CONSTRUCTORS
        public PartRefiller() { }
        #endregion //CONSTRUCTORS

        #region PUBLIC TOOL FUNCTIONS
        public CraftingType PartRequired
        {
            get { return _partRequired; }
        }

        public CraftingType GetCraftingType()
        {
            return _partRequired;
        }

        /// <summary>
        /// Only the item is checked here, not the station's CanRefill state.
        /// </summary>
        public override string GetInteractionDescription(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(obj) == true)
            {
                return string.Empty;
            }

            return obj.CraftingType == _partRequired ?
                "AIRCRAFT_PART_REFILLER_INTERACTION_DESCRIPTION_FIX" :
                string.Empty;
        }

        public override bool DoRefill(IHaveFuel fuelable, IBase obj)
        {
            if (Utilities.BravaNia.IsNullOrDestroyed(fuelable) == false &&
                fuelable.CanRefill() == true &&
                Utilities.BravaNia.IsNullOrDestroyed(obj) == false &&
                obj.CraftingType == _partRequired)
            {
                // Asks for the full capacity no matter the current level: with a capacity of 1.0
                // and a level of 0.7, 1.0 is still offered. The fuelable's Refill decides how much
                // it takes.
                fuelable.Refill(fuelable.FuelCapacity);
                obj.Destroy();
                return true;
            }

            return false;
        }
        #endregion //PUBLIC TOOL FUNCTIONS
    }
}
