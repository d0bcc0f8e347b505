/*
 * Drives Animator triggers for a selectable UI piece without Unity's Selectable component. Select
 * and Deselect record the highlighted or normal state, and DoStateTransition fires the matching
 * trigger from the serialized AnimationTriggers, resetting the others first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    public class SelectableBase : MonoBehaviour
    {
        [SerializeField]
        private AnimationTriggers _animationTriggers = new AnimationTriggers();

        private Animator _animator = null;
        private SelectionState _state = SelectionState.Normal;

        /// <summary>
        /// Fetched on first use and cached. If the GameObject has no Animator, the lookup repeats
        /// on every access.
        /// </summary>
        protected Animator Animator
        {
            get
            {
                if (_animator == null)
                {
                    _animator = GetComponent<Animator>();
                }

                return _animator;
            }
        }

        public void Select()
        {
            _state = SelectionState.Highlighted;
            DoStateTransition(_state);
        }

        public void Deselect()
        {
            _state = SelectionState.Normal;
            DoStateTransition(_state);
        }

        /// <summary>
        /// The trigger name is chosen first, but nothing fires while the object is inactive in the
        /// hierarchy; in that case only _state records the change. Unknown states map to an empty
        /// name, which TriggerAnimation ignores.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state)
        {
            string triggername = string.Empty;
            switch (state)
            {
                case SelectionState.Normal:
                    triggername = _animationTriggers.normalTrigger;
                    break;
                case SelectionState.Highlighted:
                    triggername = _animationTriggers.highlightedTrigger;
                    break;
                case SelectionState.Pressed:
                    triggername = _animationTriggers.pressedTrigger;
                    break;
                case SelectionState.Disabled:
                    triggername = _animationTriggers.disabledTrigger;
                    break;
                default:
                    triggername = string.Empty;
                    break;
            }

            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            TriggerAnimation(triggername);
        }

        /// <summary>
        /// All four triggers are reset before the new one is set, so a pending trigger from an
        /// earlier state cannot fire after it. An empty name, for example an unset trigger, does
        /// nothing.
        /// </summary>
        private void TriggerAnimation(string triggername)
        {
            if (string.IsNullOrEmpty(triggername))
            {
                return;
            }

            Animator.ResetTrigger(_animationTriggers.normalTrigger);
            Animator.ResetTrigger(_animationTriggers.pressedTrigger);
            Animator.ResetTrigger(_animationTriggers.highlightedTrigger);
            Animator.ResetTrigger(_animationTriggers.disabledTrigger);

            Animator.SetTrigger(triggername);
        }
    }
}
