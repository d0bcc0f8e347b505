/*
 * Air tank that refills its owner's oxygen when used underwater while not floating. Each use
 * spends one durability point, and at zero the tank becomes unusable and is shown as empty.
 */
using Prinelix.UI;

namespace Prinelix.Crafting
{
    public class InteractiveObject_AIRTANK : InteractiveObject
    {
        public override bool ValidatePrimary(IBase obj)
        {
            return DurabilityPoints > 0f && Owner.Statistics.Oxygen < Owner.Statistics.MaxOxygen && Owner.Movement.inWater && !Owner.Movement.isFloating;
        }

        public override void Use()
        {
            DurabilityPoints--;

            if(DurabilityPoints <= 0)
            {
                DurabilityPoints = 0;

                CanUse = false;

                DisplayNamePrefixes.AddOrIgnore("ITEM_DISPLAY_NAME_PREFIX_EMPTY");
            }

            // Adds a full MaxOxygen amount, even on the use that empties the tank.
            Owner.Statistics.AddOxygen(Owner.Statistics.MaxOxygen);
            
            base.Use();
        }
    }
}
