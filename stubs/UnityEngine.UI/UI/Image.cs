// Stand-in for UnityEngine.UI.Image (Unity UI): shows a Sprite; the sprite is kept, nothing drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI graphic showing a Sprite.</summary>
    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        /// <summary>The sprite to show.</summary>
        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>How much of a filled image is shown, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
