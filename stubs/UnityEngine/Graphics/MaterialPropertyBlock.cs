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

        public void SetFloat(int nameID, float value)
        {
            Put(nameID, value);
        }

        public float GetFloat(string name)
        {
            return PropertyStore.GetFloat(_properties, Shader.PropertyToID(name));
        }

        public float GetFloat(int nameID)
        {
            return PropertyStore.GetFloat(_properties, nameID);
        }

        public void SetColor(string name, Color value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetColor(int nameID, Color value)
        {
            Put(nameID, value);
        }

        public Color GetColor(string name)
        {
            return PropertyStore.GetColor(_properties, Shader.PropertyToID(name));
        }

        public Color GetColor(int nameID)
        {
            return PropertyStore.GetColor(_properties, nameID);
        }

        public void SetVector(string name, Vector4 value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetVector(int nameID, Vector4 value)
        {
            Put(nameID, value);
        }

        public Vector4 GetVector(string name)
        {
            return PropertyStore.GetVector(_properties, Shader.PropertyToID(name));
        }

        public Vector4 GetVector(int nameID)
        {
            return PropertyStore.GetVector(_properties, nameID);
        }

        public void SetTexture(string name, Texture value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            Put(nameID, value);
        }

        public Texture GetTexture(string name)
        {
            return PropertyStore.Get<Texture>(_properties, Shader.PropertyToID(name), null);
        }

        public Texture GetTexture(int nameID)
        {
            return PropertyStore.Get<Texture>(_properties, nameID, null);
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
