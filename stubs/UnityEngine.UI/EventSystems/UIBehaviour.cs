// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI): base of the UI components with overridable lifecycle.
namespace UnityEngine.EventSystems
{
    /// <summary>A MonoBehaviour whose lifecycle messages are protected virtuals, as in Unity UI.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>True while the component is enabled on an active GameObject.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
