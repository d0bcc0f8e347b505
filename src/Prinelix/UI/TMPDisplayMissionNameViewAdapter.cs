/*
 * Concrete mission-name view wired in the Inspector with a panel, a TMP label and a canvas group
 * adapter. Each getter returns its serialized field directly, so an unassigned field is returned
 * as null.
 */
using UnityEngine;

namespace Prinelix.UI
{
	using Prinelix;
	
	public class TMPDisplayMissionNameViewAdapter : DisplayMissionNameViewAdapterBase
	{
		[SerializeField]
		private GameObjectViewAdapter _panel;
		[SerializeField]
		private TMPLabelViewAdapter _missionNameLabel;
		[SerializeField]
		private UCanvasGroupViewAdapter _missionNameGroup;

		public TMPDisplayMissionNameViewAdapter()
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

		public override ICanvasGroupViewAdapter MissionNameGroup
		{
			get
			{
				return _missionNameGroup;
			}
		}
	}
}
