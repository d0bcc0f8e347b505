/*
 * Serializable LOD data. A LodGroup owns an ordered list of Lod entries, and each Lod pairs a
 * culling distance with the renderers it shows. SetActive toggles those renderers, and Crossfade
 * writes a fade value into each renderer's property block through one MaterialPropertyBlock shared
 * by every Lod.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
    [System.Serializable]
    public class LodGroup
    {
        #region Fields

        [SerializeField]
        private List<Lod> _lods = new List<Lod>();
        #endregion

        #region Constructors

        public LodGroup() { }

        /// <summary>
        /// Keeps the given list itself, not a copy.
        /// </summary>
        public LodGroup(List<Lod> lods) { _lods = lods; }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live list, so LodController appends the impostor's Lod to it directly.
        /// </summary>
        public IList<Lod> Lods { get { return _lods; } }
        #endregion
    }

    [System.Serializable]
    public class Lod
    {
        #region Fields

        private static MaterialPropertyBlock _PropertyBlock;
        public int CullingDistance;
        public Renderer[] Renderers;

        /// <summary>
        /// Not serialized; it reflects only the last SetActive call.
        /// </summary>
        private bool _active;
        #endregion

        #region Properties

        protected MaterialPropertyBlock PropertyBlock { get { return _PropertyBlock ?? (_PropertyBlock = new MaterialPropertyBlock()); } }

        public bool Active { get { return _active; } }

        public bool IsImpostor { get; set; }
        #endregion
        
        #region Methods

        public void SetActive(bool active)
        {
            _active = active;
            // With Renderers null, comparing against a null length is false, so the loop does
            // nothing.
            for (int i = 0; i < Renderers?.Length; i++)
            {
                Renderer renderer = Renderers[i];
                renderer.enabled = _active;
            }
        }

        public void Crossfade(float value)
        {
            for (int i = 0; i < Renderers?.Length; i++)
            {
                Renderer renderer = Renderers[i];

                // Reads the renderer's current block first so its other per-renderer properties
                // are kept, then overwrites only the fade value.
                renderer.GetPropertyBlock(PropertyBlock);
                PropertyBlock.SetFloat("Prinelix_LODFade", value);
                renderer.SetPropertyBlock(PropertyBlock);
            }
        }
        #endregion
    }
}
