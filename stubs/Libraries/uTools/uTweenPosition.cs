// Stand-in for uTools.uTweenPosition (uTools asset): tweens a RectTransform's local position.
using UnityEngine;

namespace uTools
{
    /// <summary>
    /// Moves the object's RectTransform in a straight line from one local position to another.
    /// </summary>
    public class uTweenPosition : uTweener
    {
        private Vector3 _from;
        private Vector3 _to;
        private RectTransform _rectTransform;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            _rectTransform.localPosition = _from + factor * (_to - _from);
        }

        /// <summary>Starts moving the object from one local position to another.</summary>
        public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenPosition comp = uTweener.Begin<uTweenPosition>(go, duration);
            comp._from = from;
            comp._to = to;
            comp.delay = delay;
            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }

            return comp;
        }
    }
}
