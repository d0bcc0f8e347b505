/*
 * Three difficulty choices, each with a Description pairing a name identifier and a _DESC
 * identifier; NORMAL is 0 and so the default.
 */
using Prinelix;

public enum GameDifficulty
{
    [Description("NEW_GAME_MODE_DIFFICULTY_NORMAL", "NEW_GAME_MODE_DIFFICULTY_NORMAL_DESC")] NORMAL,
    [Description("NEW_GAME_MODE_DIFFICULTY_HARD", "NEW_GAME_MODE_DIFFICULTY_HARD_DESC")] HARD,
    [Description("NEW_GAME_MODE_DIFFICULTY_CREATIVE", "NEW_GAME_MODE_DIFFICULTY_CREATIVE_DESC")] CREATIVE
}
