/*
 * Concrete mission-completed view that instantiates reward element and action label prefabs under
 * their own containers and clears those containers on request. A missing prefab makes the factory
 * return a shared null object instead of an instance, so the presenter's loops still run.
 */
using UnityEngine;

namespace Prinelix.UI
{
	using Prinelix.Utilities;
	
	public class TMPMissionCompletedViewAdapter : MissionCompletedViewAdapterBase
	{
		[SerializeField]
		private GameObjectViewAdapter _panel;
		[SerializeField]
		private Transform _rewardElementContainer;
		[SerializeField]
		private MissionRewardElement _rewardElementPrefab;
		[SerializeField]
		private TMPActionHudElementViewAdapter _actionLabelPrefab;
		[SerializeField]
		private Transform _actionLabelContainer;

		public TMPMissionCompletedViewAdapter()
		{
		}

		public override IGameObjectViewAdapter Panel
		{
			get
			{
				return _panel;
			}
		}

		/// <summary>
		/// Passing false to SetParent keeps the prefab's local layout instead of its world
		/// position. Each call adds one child, so callers clear the container before rebuilding.
		/// </summary>
		public override IMissionRewardElement CreateRewardElement()
		{
			if (_rewardElementPrefab != null)
			{
				var element = Instantiate(_rewardElementPrefab);
				element.transform.SetParent(_rewardElementContainer, false);
				return element;
			}

			return NullMissionRewardElement.Instance;
			
		}

		/// <summary>
		/// Same pattern as the reward factory, falling back to the shared null action label when no
		/// prefab is set.
		/// </summary>
		public override ActionHudElementViewAdapterBase CreateActionLabel()
		{
			if (_actionLabelPrefab != null)
			{
				var element = Instantiate(_actionLabelPrefab);
				element.transform.SetParent(_actionLabelContainer, false);
				return element;
			}

			return NullActionHudElementViewAdapter.Instance;
		}

		/// <summary>
		/// Relies on the DestroyAllChildren helper on the container; MissionCompletedPresenter
		/// calls this before creating new elements.
		/// </summary>
		public override void DestroyRewardElements()
		{
			_rewardElementContainer.DestroyAllChildren();
		}

		public override void DestroyActionLabels()
		{
			_actionLabelContainer.DestroyAllChildren();
		}
	}
}
