/*
 * Abstract view that shows a mission name through a panel, a label and a canvas group supplied by
 * concrete adapters. Show and Hide toggle the panel and call the base only when its active state
 * changes, so duplicate calls are no-ops.
 */
namespace Prinelix.UI
{
	public abstract class DisplayMissionNameViewAdapterBase : ViewAdapterBase
	{
		public abstract IGameObjectViewAdapter Panel { get; }
		public abstract ILabelViewAdapter MissionNameLabel { get; }
		public abstract ICanvasGroupViewAdapter MissionNameGroup { get; }

		protected DisplayMissionNameViewAdapterBase ()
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
