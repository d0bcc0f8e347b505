/*
 * Checklist row view whose SetComplete runs a coroutine that plays the check box animator's Check
 * state; IsBusy stays true until that state's length has passed, and the checklist view polls it
 * before closing.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
	public class UChecklistElementView : ChecklistElementViewBase
	{
		[SerializeField]
		private TMPLabelViewAdapter _descriptionLabel;

		[SerializeField]
		private Animator _checkBoxAnimator;

		private bool _animating;
		
		private CoroutineHandle _completeSequence;

		public override bool IsBusy => _animating;

		private void OnDestroy()
		{
			Timing.KillCoroutines(_completeSequence);
		}

		public override void SetDescription(string description)
		{
			_descriptionLabel.Text = description;
		}

		public override void SetComplete()
		{
			_completeSequence = Timing.RunCoroutine(Complete_Sequence());
		}

		private IEnumerator<float> Complete_Sequence()
		{
			// Busy from the call on, through the frame waited before the animation plays.
			_animating = true;

			yield return Timing.WaitForOneFrame;

			var activeState = Animator.StringToHash("Check");
			_checkBoxAnimator.Play(activeState);
			_checkBoxAnimator.Update(0f);

			// The zero-time update makes Check the current state first, so its length, not the
			// previous state's, sets the wait.
			var time = Mathf.Abs(_checkBoxAnimator.GetCurrentAnimatorStateInfo(0).length);
			yield return Timing.WaitForSeconds(time);

			_animating = false;
		}
	}
}
