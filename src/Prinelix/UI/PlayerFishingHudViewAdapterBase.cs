/*
 * Base for fishing HUD views: subclasses provide the panel and the reel updates. Show and Hide
 * flip the panel and call the base only when its Active state actually changes.
 */
namespace Prinelix.UI
{
    public abstract class PlayerFishingHudViewAdapterBase : ViewAdapterBase
    {
        public abstract IGameObjectViewAdapter Panel { get; }

        public abstract void UpdateReel(float value);
        public abstract void UpdateReelShow(bool show);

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
