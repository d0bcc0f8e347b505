/*
 * Groups interactive items into display classifications, from Tool at 1 to Awesome at 5. NONE at 0
 * is the default value and the only member without a Description; each other member's first
 * argument is ITEM_DISPLAY_CLASSIFICATION_ plus its upper-cased name.
 */
namespace Prinelix
{
    public enum InteractiveObjectClassification : int
    {
        NONE = 0,
        [Description("ITEM_DISPLAY_CLASSIFICATION_TOOL", "")]
        Tool = 1,
        [Description("ITEM_DISPLAY_CLASSIFICATION_CRAFTABLE", "")]
        Craftable = 2,
        [Description("ITEM_DISPLAY_CLASSIFICATION_MEDICAL", "")]
        Medical = 3,
        [Description("ITEM_DISPLAY_CLASSIFICATION_FOOD", "")]
        Food = 4,
        [Description("ITEM_DISPLAY_CLASSIFICATION_AWESOME", "")]
        Awesome = 5,
    }
}
