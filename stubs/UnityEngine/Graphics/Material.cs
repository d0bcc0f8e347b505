// Stand-in for UnityEngine.Material (Unity engine): a shader plus its property values and keywords, kept and returned.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A material: its shader, property values and keywords. Nothing is drawn.</summary>
    public class Material : Object
    {
        private static readonly int _colorId = Shader.PropertyToID("_Color");
        private static readonly int _mainTexId = Shader.PropertyToID("_MainTex");

        private readonly Dictionary<int, object> _properties = new Dictionary<int, object>();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private int _renderQueue = -1;

        private Material()
        {
        }

        /// <summary>A material using the given shader.</summary>
        public Material(Shader shader)
        {
            this.shader = shader;
            name = string.Empty;
        }

        /// <summary>A copy of another material: shader, values, keywords and queue.</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        /// <summary>The shader.</summary>
        public Shader shader { get; set; }

        /// <summary>The "_Color" property.</summary>
        public Color color
        {
            get { return _properties.ContainsKey(_colorId) ? PropertyStore.GetColor(_properties, _colorId) : new Color(1f, 1f, 1f, 1f); }
            set { Put(_colorId, value); }
        }

        /// <summary>The "_MainTex" property.</summary>
        public Texture mainTexture
        {
            get { return GetTexture(_mainTexId); }
            set { SetTexture(_mainTexId, value); }
        }

        /// <summary>Whether a value for the property is set on this material (there are no shader sources to ask).</summary>
        public bool HasProperty(string name)
        {
            return _properties.ContainsKey(Shader.PropertyToID(name));
        }

        public void SetFloat(string name, float value)
        {
            Put(Shader.PropertyToID(name), value);
        }

        public void SetInt(string name, int value)
        {
            Put(Shader.PropertyToID(name), (float)value);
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

        public void SetTexture(int nameID, Texture value)
        {
            Put(nameID, value);
        }

        public Texture GetTexture(string name)
        {
            return GetTexture(Shader.PropertyToID(name));
        }

        public Texture GetTexture(int nameID)
        {
            Texture texture = PropertyStore.Get<Texture>(_properties, nameID, null);
            return texture != null ? texture : null;
        }

        /// <summary>Turns a keyword on for this material.</summary>
        public void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }

        /// <summary>Turns a keyword off for this material.</summary>
        public void DisableKeyword(string keyword)
        {
            _keywords.Remove(keyword);
        }

        private void Put(int nameID, object value)
        {
            _properties[nameID] = value;
        }

        /// <summary>Copies the values, keywords and render queue of another material.</summary>
        public void CopyPropertiesFromMaterial(Material source)
        {
            PropertyStore.CopyInto(source._properties, _properties);
            _keywords.Clear();
            foreach (string keyword in source._keywords)
            {
                _keywords.Add(keyword);
            }

            _renderQueue = source._renderQueue;
        }
    }
}
