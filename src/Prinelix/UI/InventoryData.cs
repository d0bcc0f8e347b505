/*
 * Adapts one picked-up item to the radial menu. Each getter reads from the wrapped item and
 * returns a neutral value when there is none, so subclasses built with null override only the text
 * they need.
 */
using Prinelix.Crafting;
using Prinelix.Language;
using Prinelix.Utilities;
using Prinelix.Utilities.Reflection;
using System;

namespace Prinelix.UI
{
    public class InventoryData : Data<IPickupable>
    {
        public InventoryData(IPickupable data)
        {
            Value = data;
        }

        public override string GetDisplayName()
        {
            if (Value == null)
            {
                return String.Empty;
            }

            return Value.GetDisplayName();
        }

        public override string GetDescription()
        {
            if (Value == null)
            {
                return String.Empty;
            }

            return Value.GetDescription();
        }

        public virtual string GetClassification()
        {
            if (Value == null)
            {
                return String.Empty;
            }

            InteractiveObjectClassification classification = Value.GetClassification();
            if (classification == InteractiveObjectClassification.NONE)
                return String.Empty;

            // The text comes from the DescriptionAttribute on the enum value. NONE is handled
            // above and yields an empty string.
            return Prinelix.Utilities.Reflection.Reflection.GetAttribute<global::DescriptionAttribute>(classification).Text;
        }

        public string GetHealth()
        {
            if (Value == null)
            {
                return String.Empty;
            }

            return Value.GetHealthTerm();
        }

        public float GetHealthValue()
        {
            if (Value == null)
            {
                // With no item the health fill is full.
                return 1f;
            }

            // The fill is units times range. For example, 4 units with a range of 0.25 gives 1.0.
            return Value.GetHealthUnits() * Value.GetHealthRange();
        }
    }
}
