/*
 * Two choices, each with a Description holding a name key and a _DESC key.
 */
namespace Prinelix.UI {
    public enum NewGameGenderMode {
        [Description("NEW_GAME_MODE_GENDER_MALE", "NEW_GAME_MODE_GENDER_MALE_DESC")]
        Male,

        [Description("NEW_GAME_MODE_GENDER_FEMALE", "NEW_GAME_MODE_GENDER_FEMALE_DESC")]
        Female
    }

}
