// Stand-in for UnityEngine.CanvasGroup (Unity UI module): group alpha and interactability for a UI subtree.
namespace UnityEngine
{
    /// <summary>Alpha and interactability shared by the UI elements below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;
        private bool _interactable = true;

        /// <summary>Group opacity, kept within 0..1 as the engine does.</summary>
        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        /// <summary>When false, the selectables below this group are not interactable.</summary>
        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }
}
