// Stand-in for UnityEngine.UI.RawImage (Unity UI): shows a Texture; the texture is kept, nothing drawn.
namespace UnityEngine.UI
{
    /// <summary>A UI graphic showing a Texture.</summary>
    public class RawImage : Graphic
    {
        [SerializeField]
        private Texture m_Texture;

        /// <summary>The texture to show.</summary>
        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
