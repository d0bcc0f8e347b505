// Stand-in for Rewired.ControllerMapSaveData (Rewired input library): one map to be saved.
namespace Rewired
{
    /// <summary>One controller map to be saved.</summary>
    public sealed class ControllerMapSaveData
    {
        internal ControllerMapSaveData(ControllerMap map)
        {
            this.map = map;
        }

        public ControllerMap map { get; }
    }
}
