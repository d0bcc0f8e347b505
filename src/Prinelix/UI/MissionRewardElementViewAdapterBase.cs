/*
 * Abstract reward-row view that exposes a quantity label, a name label and an image, together with
 * an inert implementation of it. The null adapter is handed out as one shared instance and returns
 * shared null label and image adapters. Writes from MissionRewardElement then land nowhere instead
 * of failing when no real view is assigned.
 */
namespace Prinelix.UI
{
	public abstract class MissionRewardElementViewAdapterBase : ViewAdapterBase
	{
		public abstract ILabelViewAdapter RewardQuantityLabel { get; }
		public abstract ILabelViewAdapter RewardLabel { get; }
		public abstract IImageViewAdapter RewardImage { get; }
		
		protected MissionRewardElementViewAdapterBase()
		{	
		}
	}
	
	public class NullMissionRewardElementViewAdapter : MissionRewardElementViewAdapterBase
	{
		/// <summary>
		/// These fields capture the shared null adapters once, when the instance is built; the
		/// getters return them typed as the interfaces.
		/// </summary>
		private readonly NullLabelViewAdapter _rewardQuantityLabel = NullLabelViewAdapter.Instance;
		private readonly NullLabelViewAdapter _rewardLabel = NullLabelViewAdapter.Instance;
		private readonly NullImageViewAdapter _rewardImage = NullImageViewAdapter.Instance;

		/// <summary>
		/// Created by the static initializer and returned by Instance; the public constructor can
		/// still create further instances.
		/// </summary>
		private static readonly NullMissionRewardElementViewAdapter _Instance = new NullMissionRewardElementViewAdapter();

		public NullMissionRewardElementViewAdapter()
		{	
		}

		public static NullMissionRewardElementViewAdapter Instance
		{
			get
			{
				return _Instance;
			}
		}

		public override ILabelViewAdapter RewardQuantityLabel
		{
			get
			{
				return _rewardQuantityLabel;
			}
		}

		public override ILabelViewAdapter RewardLabel
		{
			get
			{
				return _rewardLabel;
			}
		}

		public override IImageViewAdapter RewardImage
		{
			get
			{
				return _rewardImage;
			}
		}
	}
}
