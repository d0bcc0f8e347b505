/*
 * Three wildlife settings tagged with name and _DESC identifiers; NORMAL is 0, so it is the
 * default.
 */
using Prinelix;

public enum GameWildlife
{
    [Description("NEW_GAME_MODE_WILDLIFE_NORMAL", "NEW_GAME_MODE_WILDLIFE_NORMAL_DESC")] NORMAL,
    [Description("NEW_GAME_MODE_WILDLIFE_PASSIVE", "NEW_GAME_MODE_WILDLIFE_PASSIVE_DESC")] PASSIVE,
    [Description("NEW_GAME_MODE_WILDLIFE_REMOVED", "NEW_GAME_MODE_WILDLIFE_REMOVED_DESC")] REMOVED
}
