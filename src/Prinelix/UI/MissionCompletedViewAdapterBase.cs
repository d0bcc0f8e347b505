/*
 * Abstract mission-completed view whose subclasses supply the panel plus the factories and cleanup
 * for reward elements and action labels. Unlike the HUD adapters, Show and Hide always call the
 * base, even when the panel's state is already correct.
 */
namespace Prinelix.UI
{
	public abstract class MissionCompletedViewAdapterBase : ViewAdapterBase
	{
		public abstract IGameObjectViewAdapter Panel { get; }

		public abstract IMissionRewardElement CreateRewardElement();

		public abstract ActionHudElementViewAdapterBase CreateActionLabel();

		public abstract void DestroyRewardElements();

		public abstract void DestroyActionLabels();
		
		protected MissionCompletedViewAdapterBase()
		{
		}

		public override void Show()
		{
			if (!Panel.Active)
			{
				Panel.Active = true;
			}
			
			base.Show();
		}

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
