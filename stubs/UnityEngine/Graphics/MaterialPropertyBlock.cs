// Stand-in for UnityEngine.MaterialPropertyBlock (Unity engine): per-renderer property overrides, kept and returned.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Property values that a renderer applies over its materials; kept and returned.</summary>
    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> _properties = new Dictionary<int, object>();

        /// <summary>Removes every value.</summary>
        public void Clear()
        {
            _properties.Clear();
        }

        public void SetFloat(string name, float value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetColor(string name, Color value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetVector(string name, Vector4 value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetTexture(string name, Texture value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        private void Put(int nameID, object value)
        {
            _properties[nameID] = value;
        }

        internal Dictionary<int, object> Values
        {
            get { return _properties; }
        }
    }
}
