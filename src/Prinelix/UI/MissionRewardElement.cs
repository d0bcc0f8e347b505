/*
 * Reward row component and its null counterpart, both behind IMissionRewardElement. The real
 * element writes a reward's localized quantity, name and icon into its view adapter. The null
 * element returns the null transform adapter and ignores Initialize, so view code can hand it out
 * in place of a missing prefab without extra checks.
 */
using Prinelix.Language;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.UI
{
	public class MissionRewardElement : MonoBehaviour, IMissionRewardElement
	{
		[SerializeField]
		private MissionRewardElementViewAdapterBase _view;
		[SerializeField]
		private TransformViewAdapter _transform;
		
		public MissionRewardElement()
		{
		}

		public ITransformViewAdapter Transform
		{
			get
			{
				return _transform;
			}
		}

		/// <summary>
		/// With no view assigned, the element writes into shared null adapters and logs an error
		/// instead of throwing later in Initialize.
		/// </summary>
		private void Awake()
		{
			if (_view == null)
			{
				_view = NullMissionRewardElementViewAdapter.Instance;
				Debug.LogError($"{nameof(MissionRewardElement)}::{nameof(Awake)}:: No view component!");
			}
		}

		/// <summary>
		/// The quantity goes through the localized quantity template's Format. The name and the
		/// icon are copied straight from the reward.
		/// </summary>
		public void Initialize(IMissionReward missionReward)
		{ 
			_view.RewardQuantityLabel.Text = Localization.GetLanguageHandler().Localize("MISSIONS_MISSION_REWARD_QUANTITY_LABEL").Format(missionReward.Quantity);
			_view.RewardLabel.Text = missionReward.Name;	
			_view.RewardImage.Sprite = missionReward.GetIcon();
		}
	}
	
	public class NullMissionRewardElement : NullObject<NullMissionRewardElement>, IMissionRewardElement
	{
		public NullMissionRewardElement()
		{
		}

		public ITransformViewAdapter Transform
		{
			get
			{
				return NullTransformViewAdapter.Instance;
			}
		}

		public void Initialize(IMissionReward reward)
		{
		}
	}
}
