// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled or disabled.
namespace UnityEngine
{
    /// <summary>A component with an enabled flag.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (!_isDestroyed)
                {
                    OnEnabledChanged();
                }
            }
        }

        /// <summary>True when enabled and its GameObject is active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return _enabled && !_isDestroyed && gameObject.activeInHierarchy; }
        }

        internal virtual void OnEnabledChanged()
        {
        }

        internal void SetEnabledSilently(bool value)
        {
            _enabled = value;
        }
    }
}
