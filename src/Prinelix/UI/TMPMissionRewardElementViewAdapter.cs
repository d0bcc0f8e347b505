/*
 * Concrete reward-row view wired in the Inspector with two TMP labels and an image adapter.
 * MissionRewardElement writes the quantity, name and icon through these getters, which return the
 * serialized fields unchanged.
 */
using UnityEngine;

namespace Prinelix.UI
{
	using Prinelix;
	
	public class TMPMissionRewardElementViewAdapter : MissionRewardElementViewAdapterBase
	{
		[SerializeField]
		private TMPLabelViewAdapter _rewardQuantityLabel;
		[SerializeField]
		private TMPLabelViewAdapter _rewardLabel;
		[SerializeField]
		private UImageViewAdapter _rewardImage;
		
		public TMPMissionRewardElementViewAdapter()
		{
			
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
