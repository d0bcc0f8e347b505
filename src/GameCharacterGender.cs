/*
 * Two character gender choices, each with a Description pairing a name identifier and a _DESC
 * identifier.
 */
using Prinelix;

public enum GameCharacterGender
{
    [Description("NEW_GAME_MODE_GENDER_MALE", "NEW_GAME_MODE_GENDER_MALE_DESC")] MALE,
    [Description("NEW_GAME_MODE_GENDER_FEMALE", "NEW_GAME_MODE_GENDER_FEMALE_DESC")] FEMALE
}
