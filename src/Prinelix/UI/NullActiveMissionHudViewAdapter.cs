/*
 * Inert active-mission HUD view, handed out as one shared instance. Its panel, label, slider and
 * fill getters return shared null adapters, so the inherited Show and Hide toggle a null panel
 * instead of failing when no real view is assigned.
 */
namespace Prinelix.UI
{
	public class NullActiveMissionHudViewAdapter : ActiveMissionHudViewAdapterBase
	{
		/// <summary>
		/// Built once by the static initializer and returned by Instance; the public constructor
		/// can still create more instances.
		/// </summary>
		private static readonly NullActiveMissionHudViewAdapter _Instance = new NullActiveMissionHudViewAdapter();
		
		public NullActiveMissionHudViewAdapter()
		{
		}

		public static NullActiveMissionHudViewAdapter Instance
		{
			get
			{
				return _Instance;
			}
		}

		public override IGameObjectViewAdapter Panel
		{
			get
			{
				return NullGameObjectViewAdapter.Instance;
			}
		}

		public override ILabelViewAdapter MissionNameLabel
		{
			get
			{
				return NullLabelViewAdapter.Instance;
			}
		}

		public override ISliderViewAdapter CompletionSlider
		{
			get
			{
				return NullSliderViewAdapter.Instance;
			}
		}

		public override IImageViewAdapter CompletionSliderFill
		{
			get
			{
				return NullImageViewAdapter.Instance;
			}
		}
	}
}
