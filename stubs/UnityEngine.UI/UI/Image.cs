// Stand-in for UnityEngine.UI.Image (Unity UI): shows a Sprite; the sprite is kept, nothing drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI graphic showing a Sprite.</summary>
    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        /// <summary>The sprite to show.</summary>
        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
