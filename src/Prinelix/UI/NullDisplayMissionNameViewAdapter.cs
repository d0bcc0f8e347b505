/*
 * Inert mission-name view handed out as one shared instance. Its panel, label and canvas group
 * getters return shared null adapters, so callers and the inherited Show and Hide work without a
 * real view.
 */
namespace Prinelix.UI
{
	public class NullDisplayMissionNameViewAdapter : DisplayMissionNameViewAdapterBase
	{
		/// <summary>
		/// Built once by the static initializer and returned by Instance.
		/// </summary>
		private static readonly NullDisplayMissionNameViewAdapter _Instance = new NullDisplayMissionNameViewAdapter();
		
		public NullDisplayMissionNameViewAdapter()
		{
		}

		public static NullDisplayMissionNameViewAdapter Instance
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

		public override ICanvasGroupViewAdapter MissionNameGroup
		{
			get
			{
				return NullCanvasGroupViewAdapter.Instance;
			}
		}
	}
}
