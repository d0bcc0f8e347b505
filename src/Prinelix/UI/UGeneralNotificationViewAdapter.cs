/*
 * General notification view that closes by playing the animator's Close state, waiting a fixed
 * time and then calling Hide to deactivate the notification object. Hide_Coroutine returns a value
 * the presenter yields on until that sequence ends.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
    public class UGeneralNotificationViewAdapter : NotificationViewAdapterBase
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
            // Stops a pending close so Hide is not called after this view is destroyed.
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

            // The delay is fixed at 0.75 seconds and does not depend on the Close clip's length.
            yield return Timing.WaitForSeconds(0.75f);

            Hide();
        }
    }
}
