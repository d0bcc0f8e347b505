/*
 * Concrete active-mission HUD view wired in the Inspector with a panel, a TMP label, a TMP slider
 * and an image adapter. Each abstract getter returns its serialized field as is, so an unassigned
 * field comes back null and is not replaced by a null adapter.
 */
using UnityEngine;

namespace Prinelix.UI
{
	using Prinelix;
	
	public class TMPActiveMissionHudViewAdapter : ActiveMissionHudViewAdapterBase
	{
		[SerializeField]
		private GameObjectViewAdapter _panel;
		[SerializeField]
		private TMPLabelViewAdapter _missionNameLabel;
		[SerializeField]
		private TMPSliderViewAdapter _healthSlider;
		[SerializeField]
		private UImageViewAdapter _healthSliderFill;

		public TMPActiveMissionHudViewAdapter()
		{
		}

		public override IGameObjectViewAdapter Panel
		{
			get
			{
				return _panel;
			}
		}

		public override ILabelViewAdapter MissionNameLabel
		{
			get
			{
				return _missionNameLabel;
			}
		}

		/// <summary>
		/// CompletionSlider and CompletionSliderFill are backed by the fields named _healthSlider
		/// and _healthSliderFill.
		/// </summary>
		public override ISliderViewAdapter CompletionSlider
		{
			get
			{
				return _healthSlider;
			}
		}

		public override IImageViewAdapter CompletionSliderFill
		{
			get
			{
				return _healthSliderFill;
			}
		}
	}
}
