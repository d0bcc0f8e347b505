/*
 * Checklist notification view that spawns row controllers under a container and closes in two
 * stages. Hide_Coroutine starts a sequence that waits frame by frame until no row view reports
 * IsBusy, plays the animator's Close state and waits its length, then calls Hide, which
 * deactivates the notification and destroys every spawned row so the next checklist starts empty.
 * The returned value lets a caller yield until the whole sequence is done.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix.UI
{
	public class ChecklistView : NotificationViewAdapterBase
	{
		[SerializeField]
		private TMPLabelViewAdapter _titleLabel;
		[SerializeField]
		private TMPLabelViewAdapter _messageLabel;

		[SerializeField]
		private ChecklistElementController _checklistElementPrefab;

		[SerializeField]
		private Transform _checklistElementContainer;

		[SerializeField]
		private Animator _animator;

		/// <summary>
		/// Killed in OnDestroy so a pending close does not call Hide on a destroyed view.
		/// </summary>
		private CoroutineHandle _hideSequence;
		
		public override ILabelViewAdapter TitleLabel => _titleLabel;
		
		public override ILabelViewAdapter MessageLabel => _messageLabel;

		private void OnDestroy()
		{
			Timing.KillCoroutines(_hideSequence);
		}

		public ChecklistElementController CreateChecklistElement()
		{
			var checklistElement = Instantiate(_checklistElementPrefab);
			// Passing false keeps the prefab's local layout relative to the container instead of
			// its world position.
			checklistElement.transform.SetParent(_checklistElementContainer, false);
			return checklistElement;
		}

		private void DestroyChecklistElements()
		{
			for (var i = 0; i < _checklistElementContainer.childCount; ++i)
			{
				var child = _checklistElementContainer.GetChild(i);
				BravaNia.Destroy(child.gameObject);
			}
		}

		public override void Show()
		{
			_messageLabel.gameObject.SetActive(!string.IsNullOrEmpty(_messageLabel.Text));

			base.Show();
		}

		public override void Hide()
		{
			base.Hide();
			DestroyChecklistElements();
		}

		public override float Hide_Coroutine()
		{
			_hideSequence = Timing.RunCoroutine(Hide_Sequence());
			return Timing.WaitUntilDone(_hideSequence);
		}

		private IEnumerator<float> Hide_Sequence()
		{
			var checklistElements = _checklistElementContainer.GetComponentsInChildren<ChecklistElementController>();
			while (ChecklistElementViewIsBusyPredicate(checklistElements)) yield return Timing.WaitForOneFrame;

			var aciveState = Animator.StringToHash("Close");
			_animator.Play(aciveState);
			_animator.Update(0f);

			// Reads the state length after a zero-time update has made the Close state
			// current. Abs guards against a negative length.
			var time = Mathf.Abs(_animator.GetCurrentAnimatorStateInfo(0).length);
			yield return Timing.WaitForSeconds(time);

			Hide();
		}

		private bool ChecklistElementViewIsBusyPredicate(ChecklistElementController[] checklistElements)
		{
			// A null array counts as not busy: the null-conditional length makes the comparison
			// false, so the loop never runs.
			for (var i = 0; i < checklistElements?.Length; ++i)
			{
				var checklistElement = checklistElements[i];
				if (checklistElement.View.IsBusy) return true;
			}
			
			return false;
		}
	}
}
