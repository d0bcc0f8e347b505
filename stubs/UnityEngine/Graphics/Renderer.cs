// Stand-in for UnityEngine.Renderer (Unity engine): materials (shared, and per-renderer copies through material), property block, shadow flags and world bounds; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything that draws. Keeps its materials: <see cref="material"/> and
    /// <see cref="materials"/> make this renderer's own copies on first use, as Unity does;
    /// <see cref="sharedMaterial"/> is the asset itself. Nothing is drawn.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool[] _instanced = new bool[0];
        private readonly Dictionary<int, object> _blockValues = new Dictionary<int, object>();
        private bool _enabled = true;

        /// <summary>Whether the renderer draws.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>How the renderer casts shadows.</summary>
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        /// <summary>Whether the renderer receives shadows.</summary>
        public bool receiveShadows { get; set; } = true;

        /// <summary>The first material as assigned (not copied).</summary>
        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                    _instanced = new bool[1];
                }

                _materials[0] = value;
                _instanced[0] = false;
            }
        }

        /// <summary>All materials as assigned (not copied).</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set
            {
                _materials = value != null ? (Material[])value.Clone() : new Material[0];
                _instanced = new bool[_materials.Length];
            }
        }

        /// <summary>The first material, copied for this renderer on first use.</summary>
        public Material material
        {
            get
            {
                if (_materials.Length == 0)
                {
                    return null;
                }

                return Instance(0);
            }
            set
            {
                sharedMaterial = value;
                if (_instanced.Length > 0)
                {
                    _instanced[0] = true;
                }
            }
        }

        /// <summary>All materials, copied for this renderer on first use.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    Instance(i);
                }

                return (Material[])_materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                for (int i = 0; i < _instanced.Length; i++)
                {
                    _instanced[i] = true;
                }
            }
        }

        /// <summary>The world-space box around what the renderer draws.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds local;
                if (!TryGetLocalBounds(out local))
                {
                    return new Bounds(transform.position, Vector3.zero);
                }

                return TransformBounds(transform, local);
            }
        }

        /// <summary>Applies the block's values over this renderer's materials (a copy is kept).</summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                _blockValues.Clear();
            }
            else
            {
                PropertyStore.CopyInto(properties.Values, _blockValues);
            }
        }

        /// <summary>Copies this renderer's block values into <paramref name="properties"/>.</summary>
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            PropertyStore.CopyInto(_blockValues, properties.Values);
        }

        /// <summary>The local-space box of what is drawn, if the renderer knows its geometry.</summary>
        internal virtual bool TryGetLocalBounds(out Bounds local)
        {
            local = default(Bounds);
            return false;
        }

        internal static Bounds TransformBounds(Transform transform, Bounds local)
        {
            Vector3 min = local.min;
            Vector3 max = local.max;
            Vector3 first = transform.TransformPoint(min);
            Bounds world = new Bounds(first, Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    (i & 1) != 0 ? max.x : min.x,
                    (i & 2) != 0 ? max.y : min.y,
                    (i & 4) != 0 ? max.z : min.z);
                world.Encapsulate(transform.TransformPoint(corner));
            }

            return world;
        }

        private Material Instance(int index)
        {
            Material shared = _materials[index];
            if (!_instanced[index] && shared != null)
            {
                Material copy = new Material(shared);
                copy.name = shared.name + " (Instance)";
                _materials[index] = copy;
                _instanced[index] = true;
            }

            return _materials[index];
        }
    }
}
