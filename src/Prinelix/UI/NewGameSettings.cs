namespace Prinelix.UI {
    /// <summary>
    /// The choices made for a new game; the main menu starts the game from them and keeps the
    /// difficulty, gender and wildlife as the game's CustomSettings.
    /// </summary>
    public class NewGameSettings {
        public NewGameMode Mode;

        public NewGameWorldMode World;

        public NewGameGenderMode Gender;

        public NewGameDifficultyMode Difficulty;

        public NewGameWildlifeMode Wildlife;
    }

}
