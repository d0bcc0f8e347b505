namespace Prinelix.UI
{
    /// <summary>
    /// A base adapter that controls a game object that
    /// represents the oxygen meter for the player.
    /// </summary>
    public abstract class PlayerOxygenHudViewAdapterBase : ViewAdapterBase
    {
        /// <summary>
        /// The panel game object whose active state Show and Hide toggle.
        /// </summary>
        public abstract IGameObjectViewAdapter Panel { get; }

        /// <summary>
        /// Update oxygen value
        /// </summary>
        /// <param name="value"></param>
        public abstract void UpdateOxygen(float value);

        /// <summary>
        /// Update underwater status
        /// </summary>
        /// <param name="underwater"></param>
        public abstract void UpdateUnderwater(bool underwater);

        protected PlayerOxygenHudViewAdapterBase() { }

        /// <summary>
        /// Activates the panel only if inactive, then always runs the base Show so its visible
        /// state is set even when the panel was already on.
        /// </summary>
        public override void Show()
        {
            if (!Panel.Active)
            {
                Panel.Active = true;
            }
            base.Show();
        }

        /// <summary>
        /// Mirrors Show: deactivates only if active, but always runs the base Hide.
        /// </summary>
        public override void Hide()
        {
            if (Panel.Active)
            {
                Panel.Active = false;
            }
            base.Hide();
        }
    }
}
