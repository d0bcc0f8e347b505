/// <summary>
/// Seven button identifiers, from CREATE_GAME as 0 to QUIT_TO_DESKTOP as 6.
/// </summary>
public enum ButtonId
{
    CREATE_GAME,
    CONTINUE,
    RESUME,
    SAVE,
    OPTIONS,
    QUIT,
    QUIT_TO_DESKTOP
}
