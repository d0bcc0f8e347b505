namespace Prinelix
{
    /// <summary>
    /// The kind of game; <see cref="Game.Mode"/> gives SinglePlayer or Coop from the player count.
    /// </summary>
    public enum GameMode
    {
        SinglePlayer,
        Coop,
        Career,
    }
}
