/*
 * Inert mission-completed view used by MissionCompletedPresenter when no view is assigned. Its
 * factories return shared null elements and its cleanup methods do nothing.
 */
namespace Prinelix.UI
{
	public class NullMissionCompletedViewAdapter : MissionCompletedViewAdapterBase
	{
		public static NullMissionCompletedViewAdapter Instance { get; } = new NullMissionCompletedViewAdapter();

		public NullMissionCompletedViewAdapter()
		{
		}

		public override IGameObjectViewAdapter Panel
		{
			get
			{
				return NullGameObjectViewAdapter.Instance;
			}
		}

		/// <summary>
		/// Always returns the same shared null element, so the presenter's reward loop still runs
		/// but draws nothing.
		/// </summary>
		public override IMissionRewardElement CreateRewardElement()
		{
			return NullMissionRewardElement.Instance;
		}

		public override ActionHudElementViewAdapterBase CreateActionLabel()
		{
			return NullActionHudElementViewAdapter.Instance;
		}

		public override void DestroyRewardElements()
		{
		}

		public override void DestroyActionLabels()
		{
		}
	}
}
