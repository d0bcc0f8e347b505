// Stand-in for UnityEngine.Rendering.RenderTargetIdentifier (Unity engine): names a render target by built-in type, property id or texture.
namespace UnityEngine.Rendering
{
    /// <summary>Names a render target: a built-in target, a temporary target's property id, or a texture.</summary>
    public struct RenderTargetIdentifier
    {
        /// <summary>
        /// Unlike Unity's RenderTargetIdentifier, this stub defines no == operator or Equals
        /// override, so == does not compile and Equals falls back to default struct field-by-field
        /// comparison.
        /// </summary>
        private readonly BuiltinRenderTextureType _type;
        private readonly int _nameID;
        private readonly Texture _texture;

        public RenderTargetIdentifier(BuiltinRenderTextureType type)
        {
            _type = type;
            _nameID = -1;
            _texture = null;
        }

        public RenderTargetIdentifier(int nameID)
        {
            _type = BuiltinRenderTextureType.PropertyName;
            _nameID = nameID;
            _texture = null;
        }

        public RenderTargetIdentifier(string name)
            : this(Shader.PropertyToID(name))
        {
        }

        public RenderTargetIdentifier(Texture tex)
        {
            _type = BuiltinRenderTextureType.None;
            _nameID = -1;
            _texture = tex;
        }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type)
        {
            return new RenderTargetIdentifier(type);
        }

        public static implicit operator RenderTargetIdentifier(int nameID)
        {
            return new RenderTargetIdentifier(nameID);
        }

        public static implicit operator RenderTargetIdentifier(string name)
        {
            return new RenderTargetIdentifier(name);
        }

        public static implicit operator RenderTargetIdentifier(Texture tex)
        {
            return new RenderTargetIdentifier(tex);
        }

        public override string ToString()
        {
            if (_texture != null)
            {
                return "Texture " + _texture.name;
            }

            return _type == BuiltinRenderTextureType.PropertyName ? "Property " + _nameID : _type.ToString();
        }
    }
}
