/*
 * Base for fire energy HUD views: subclasses supply the panel and the update methods. Show and
 * Hide toggle the panel and call the base only when the panel's Active state actually changes, so
 * repeated calls do nothing.
 */
namespace Prinelix.UI
{
    public abstract class FireEnergyHudViewAdapterBase : ViewAdapterBase
    {
        public abstract IGameObjectViewAdapter Panel { get; }

        public abstract void UpdateEnergy(float value);
        public abstract void UpdateFiring(bool firing);

        public override void Show()
        {
            if (!Panel.Active)
            {
                Panel.Active = true;
                base.Show();
            }
        }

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
