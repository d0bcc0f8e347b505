/*
 * Three wildlife choices, Normal, Passive and Removed, each with Description name and _DESC keys;
 * Normal is zero and the default.
 */
namespace Prinelix.UI {
    public enum NewGameWildlifeMode {
        [Description("NEW_GAME_MODE_WILDLIFE_NORMAL", "NEW_GAME_MODE_WILDLIFE_NORMAL_DESC")]
        Normal,

        [Description("NEW_GAME_MODE_WILDLIFE_PASSIVE", "NEW_GAME_MODE_WILDLIFE_PASSIVE_DESC")]
        Passive,

        [Description("NEW_GAME_MODE_WILDLIFE_REMOVED", "NEW_GAME_MODE_WILDLIFE_REMOVED_DESC")]
        Removed
    }

}
