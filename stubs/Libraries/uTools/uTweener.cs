// Stand-in for uTools.uTweener (uTools asset): the base of the tween components; plays once over unscaled time.
using UnityEngine;

namespace uTools
{
    /// <summary>
    /// Runs a tween once: after <see cref="delay"/> seconds the factor rises linearly from 0 to 1 over
    /// <see cref="duration"/> seconds of unscaled time, then the component disables itself.
    /// </summary>
    public abstract class uTweener : MonoBehaviour
    {
        /// <summary>Length of the tween in seconds.</summary>
        public float duration = 1f;

        /// <summary>Seconds to wait before the tween starts.</summary>
        public float delay;

        private bool _started;
        private float _startTime;
        private float _factor;

        private void Update()
        {
            float time = Time.unscaledTime;
            if (!_started)
            {
                _started = true;
                _startTime = time + delay;
            }

            if (time < _startTime)
            {
                return;
            }

            _factor += duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
            if (_factor >= 1f)
            {
                _factor = 1f;
                Sample(1f, true);
                enabled = false;
            }
            else
            {
                Sample(_factor, false);
            }
        }

        /// <summary>Applies the tween at the given factor (0 start, 1 end).</summary>
        public void Sample(float factor, bool isFinished)
        {
            OnUpdate(Mathf.Clamp01(factor), isFinished);
        }

        /// <summary>Applies the tweened value for the factor.</summary>
        protected abstract void OnUpdate(float factor, bool isFinished);

        /// <summary>
        /// Gets or adds the tween component on the object, restarts it from factor 0 and enables it.
        /// </summary>
        public static T Begin<T>(GameObject go, float duration) where T : uTweener
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }

            comp._started = false;
            comp._factor = 0f;
            comp.duration = duration;
            comp.enabled = true;
            return comp;
        }
    }
}
