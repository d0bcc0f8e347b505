namespace Prinelix.UI
{
    /// <summary>
    /// A base adapter that controls a game object that
    /// represents the stamina meter for the player.
    /// </summary>
    public abstract class PlayerStaminaHudViewAdapterBase : ViewAdapterBase
    {
        public abstract IGameObjectViewAdapter Panel { get; }

        /// <summary>
        /// Update the stamina value
        /// </summary>
        /// <param name="value"></param>
        public abstract void UpdateStamina(float value);

        /// <summary>
        /// Update the running state of the player
        /// </summary>
        /// <param name="running"></param>
        public abstract void UpdateRunning(bool running);

        /// <summary>
        /// Update the player character as "out of breath"
        /// </summary>
        public abstract void OutOfBreath(bool outOfBreath);

        protected PlayerStaminaHudViewAdapterBase() { }

        /// <summary>
        /// Unlike the oxygen panel, base Show runs only when the panel was inactive, so an already
        /// active panel leaves the base visible state untouched.
        /// </summary>
        public override void Show()
        {
            if (!Panel.Active)
            {
                Panel.Active = true;
                base.Show();
            }
        }

        /// <summary>
        /// Base Hide likewise runs only when the panel was active.
        /// </summary>
        public override void Hide()
        {
            if (Panel.Active)
            {
                Panel.Active = false;
                base.Hide();
            }
        }
    }
}
