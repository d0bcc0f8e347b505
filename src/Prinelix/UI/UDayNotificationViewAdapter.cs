/*
 * Day notification view that closes by playing the animator's Close state, waiting a fixed 0.75
 * seconds, and then calling Hide to deactivate it. The coroutine handle is killed on destroy, and
 * the value from Hide_Coroutine lets the presenter yield until closing ends.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
	public class UDayNotificationViewAdapter : NotificationViewAdapterBase
	{
		[SerializeField]
		private TMPLabelViewAdapter _titleLabel;

		[SerializeField]
		private TMPLabelViewAdapter _messageLabel;

		[SerializeField]
		private Animator _animator;

		private CoroutineHandle _hideSequence;

		public override ILabelViewAdapter TitleLabel => _titleLabel;
		
		public override ILabelViewAdapter MessageLabel => _messageLabel;

		private void OnDestroy()
		{
			Timing.KillCoroutines(_hideSequence);
		}

		public override float Hide_Coroutine()
		{
			_hideSequence = Timing.RunCoroutine(Hide_Sequence());
			return Timing.WaitUntilDone(_hideSequence);
		}

		private IEnumerator<float> Hide_Sequence()
		{
			var aciveState = Animator.StringToHash("Close");
			_animator.Play(aciveState);

			yield return Timing.WaitForSeconds(0.75f);

			Hide();
		}
	}
}
