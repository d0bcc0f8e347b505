// Stand-in for Rewired.PlayerSaveData (Rewired input library): a player's maps gathered for saving.
namespace Rewired
{
    /// <summary>The keyboard and mouse maps of a player, for saving.</summary>
    public sealed class PlayerSaveData
    {
        internal PlayerSaveData(ControllerMapSaveData[] keyboardMapSaveData, ControllerMapSaveData[] mouseMapSaveData)
        {
            this.keyboardMapSaveData = keyboardMapSaveData;
            this.mouseMapSaveData = mouseMapSaveData;
        }

        public ControllerMapSaveData[] keyboardMapSaveData { get; }

        public ControllerMapSaveData[] mouseMapSaveData { get; }
    }
}
