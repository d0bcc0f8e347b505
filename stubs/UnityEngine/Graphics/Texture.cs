// Stand-in for UnityEngine.Texture (Unity engine): the size and sampling settings of a texture, kept as set.
namespace UnityEngine
{
    /// <summary>Base of all textures: size and sampling settings.</summary>
    public class Texture : Object
    {
        private int _width;
        private int _height;

        protected Texture()
        {
        }

        /// <summary>Width in pixels.</summary>
        public virtual int width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>Height in pixels.</summary>
        public virtual int height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>How coordinates outside 0..1 are sampled.</summary>
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        /// <summary>How pixels are filtered.</summary>
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        /// <summary>Anisotropic filtering level.</summary>
        public int anisoLevel { get; set; } = 1;
    }
}
