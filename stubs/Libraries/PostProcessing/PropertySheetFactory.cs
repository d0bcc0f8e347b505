// Stand-in for UnityEngine.Rendering.PostProcessing.PropertySheetFactory (Post-processing Stack v2): one cached sheet per shader.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Hands out one <see cref="PropertySheet"/> per shader, built on first request and reused after.
    /// </summary>
    public sealed class PropertySheetFactory
    {
        private readonly Dictionary<Shader, PropertySheet> _sheets = new Dictionary<Shader, PropertySheet>();

        /// <summary>The sheet of the shader with this name; throws when no such shader is found.</summary>
        public PropertySheet Get(string shaderName)
        {
            Shader shader = Shader.Find(shaderName);
            if (shader == null)
            {
                throw new ArgumentException(string.Format("Invalid shader ({0})", shaderName));
            }

            return Get(shader);
        }

        /// <summary>The sheet of this shader; throws when the shader is null.</summary>
        public PropertySheet Get(Shader shader)
        {
            if (shader == null)
            {
                throw new ArgumentNullException(nameof(shader));
            }

            PropertySheet sheet;
            if (_sheets.TryGetValue(shader, out sheet))
            {
                return sheet;
            }

            var material = new Material(shader) { name = "PostProcess - " + shader.name };
            sheet = new PropertySheet(material);
            _sheets.Add(shader, sheet);
            return sheet;
        }
    }
}
