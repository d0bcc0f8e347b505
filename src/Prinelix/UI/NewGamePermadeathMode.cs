/*
 * Permadeath Off or On; Off is zero, so the default value leaves it off.
 */
namespace Prinelix.UI {
    public enum NewGamePermadeathMode {
        [Description("NEW_GAME_MODE_PERMADEATH_OFF", "NEW_GAME_MODE_PERMADEATH_OFF_DESC")]
        Off,

        [Description("NEW_GAME_MODE_PERMADEATH_ON", "NEW_GAME_MODE_PERMADEATH_ON_DESC")]
        On
    }

}
