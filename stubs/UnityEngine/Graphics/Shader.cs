// Stand-in for UnityEngine.Shader (Unity engine): shaders by name, stable property ids, and the global properties and keywords, kept and returned.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader, known by name only (nothing is compiled). The static side keeps the global shader
    /// properties and keywords that the game sets, and hands out stable property ids.
    /// </summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> _propertyIds = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<int, object> _globals = new Dictionary<int, object>();
        private static readonly HashSet<string> _keywords = new HashSet<string>();

        private Shader(string shaderName)
        {
            name = shaderName;
        }

        /// <summary>The shader of that name (one object per name; there are no shader files to miss).</summary>
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }

            Shader shader;
            if (!_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader(name);
                _shaders[name] = shader;
            }

            return shader;
        }

        /// <summary>A stable id for a property name (the same name always gives the same id).</summary>
        public static int PropertyToID(string name)
        {
            lock (_propertyIds)
            {
                int id;
                if (!_propertyIds.TryGetValue(name ?? string.Empty, out id))
                {
                    id = _propertyIds.Count + 1;
                    _propertyIds[name ?? string.Empty] = id;
                }

                return id;
            }
        }

        public static void SetGlobalFloat(string name, float value)
        {
            _globals[PropertyToID(name)] = value;
        }

        public static void SetGlobalVector(string name, Vector4 value)
        {
            _globals[PropertyToID(name)] = value;
        }

        public static void SetGlobalColor(string name, Color value)
        {
            _globals[PropertyToID(name)] = value;
        }

        public static void SetGlobalTexture(string name, Texture value)
        {
            _globals[PropertyToID(name)] = value;
        }

        public static void SetGlobalMatrix(string name, Matrix4x4 value)
        {
            _globals[PropertyToID(name)] = value;
        }

        /// <summary>Turns a global shader keyword on.</summary>
        public static void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }

        /// <summary>Turns a global shader keyword off.</summary>
        public static void DisableKeyword(string keyword)
        {
            _keywords.Remove(keyword);
        }

        /// <summary>Whether a global shader keyword is on.</summary>
        public static bool IsKeywordEnabled(string keyword)
        {
            return _keywords.Contains(keyword);
        }

        /// <summary>Stand-in only: forgets the global properties and keywords (ids stay stable).</summary>
        internal static void ResetGlobals()
        {
            _globals.Clear();
            _keywords.Clear();
        }

        private static T GetGlobal<T>(int nameID, T fallback)
        {
            object value;
            return _globals.TryGetValue(nameID, out value) && value is T ? (T)value : fallback;
        }
    }
}
