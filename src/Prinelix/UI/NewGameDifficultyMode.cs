/*
 * Difficulty choices Normal, Hard and Creative, each tagged with a Description attribute that
 * holds a name key and a matching _DESC key.
 */
namespace Prinelix.UI {
    public enum NewGameDifficultyMode {
        [Description("NEW_GAME_MODE_DIFFICULTY_NORMAL", "NEW_GAME_MODE_DIFFICULTY_NORMAL_DESC")]
        Normal,

        [Description("NEW_GAME_MODE_DIFFICULTY_HARD", "NEW_GAME_MODE_DIFFICULTY_HARD_DESC")]
        Hard,

        [Description("NEW_GAME_MODE_DIFFICULTY_CREATIVE", "NEW_GAME_MODE_DIFFICULTY_CREATIVE_DESC")]
        Creative
    }

}
