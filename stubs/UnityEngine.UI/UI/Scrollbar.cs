// Stand-in for UnityEngine.UI.Scrollbar (Unity UI): a handle position between 0 and 1.
namespace UnityEngine.UI
{
    /// <summary>A scrollbar whose value is kept within 0..1.</summary>
    public class Scrollbar : Selectable
    {
        [SerializeField]
        private float m_Value;

        /// <summary>The handle position, clamped to 0..1.</summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
