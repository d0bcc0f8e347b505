/*
 * Mirrors one objective in a checklist row: Initialize shows its description and subscribes to its
 * Completed event, and an objective that is already complete is marked at once. The first
 * completion shows the check and drops the subscription, so OnDestroy unsubscribes only while the
 * row is still waiting.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class ChecklistElementController : MonoBehaviour
	{
		[SerializeField]
		private ChecklistElementViewBase _view;

		private ObjectiveBase _objective;

		public ChecklistElementViewBase View => _view;

		public void Initialize(ObjectiveBase objective)
		{
			_objective = objective;
			_objective.Completed += Objective_Completed;

			_view.SetDescription(_objective.Description);

			if (_objective.IsCompleted) Objective_Completed(_objective);
		}

		private void OnDestroy()
		{
			if (_objective != null)
			{
				_objective.Completed -= Objective_Completed;
				_objective = null;
			}
		}

		private void Objective_Completed(ObjectiveBase objective)
		{
			_view.SetComplete();

			_objective.Completed -= Objective_Completed;
			_objective = null;
		}
	}
}
