namespace Prinelix
{
    /// <summary>
    /// Where the game is. The main menu sets None; the new game and continue flows set
    /// NewGame_Showcase (the intro), NewGame_Create (a fresh world) or LoadGame (a saved game),
    /// which stay set while that game is played.
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// Zero, so the state before anything is set reads as None.
        /// </summary>
        None,
        NewGame_Showcase,
        NewGame_Create,
        LoadGame,
        MapEditor,
        PhotoMode,
        FirstArrival,
        DEMOLITION,
    }
}
