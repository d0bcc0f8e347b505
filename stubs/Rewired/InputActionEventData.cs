// Stand-in for Rewired.InputActionEventData (Rewired input library): what an input event delegate receives.
namespace Rewired
{
    /// <summary>The player and action that raised an input event.</summary>
    public struct InputActionEventData
    {
        internal InputActionEventData(Player player, int actionId)
        {
            this.player = player;
            this.actionId = actionId;
        }

        public Player player { get; }

        public int actionId { get; }
    }
}
