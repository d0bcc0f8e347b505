/*
 * Impostor whose Lod renderers come from its own hierarchy; renderers passed to SetRenderables are
 * ignored.
 */
using Prinelix.Rendering;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
    public class StaticImpostor : ImpostorBase
    {
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor.
        /// </summary>
        private void Reset()
        {
            Lod.Renderers = GetComponentsInChildren<Renderer>();
        }

        public override void SetRenderables(IEnumerable<Renderer> renderers) { }
    }
}
