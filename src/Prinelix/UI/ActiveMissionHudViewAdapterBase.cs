/*
 * Abstract view for an active-mission HUD whose panel, name label, completion slider and slider
 * fill are supplied by concrete adapters. Show and Hide flip the panel and call the base only when
 * the panel's active state actually changes, so a repeated call does nothing.
 */
namespace Prinelix.UI
{
	public abstract class ActiveMissionHudViewAdapterBase : ViewAdapterBase
	{
		public abstract IGameObjectViewAdapter Panel { get; }
		public abstract ILabelViewAdapter MissionNameLabel { get; }
		public abstract ISliderViewAdapter CompletionSlider { get; }
		public abstract IImageViewAdapter CompletionSliderFill { get; }

		protected ActiveMissionHudViewAdapterBase ()
		{
		}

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
