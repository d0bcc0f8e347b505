namespace Prinelix
{
    /// <summary>
    /// The player that a proximity change is about.
    /// </summary>
    public class PlayerData
    {
        public PlayerData(IPlayer player)
        {
            Player = player;
        }

        public IPlayer Player { get; private set; }
    }
}
