using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    public static class CommandBufferExtensions
    {
        // Fullscreen quad object used to blit shader passes when no fullscreen triangle
        // procedural is available
        static Mesh _fullscreenQuad;

        /// <summary>
        /// Built on first use and cached for the rest of the session; every blit and command buffer
        /// shares this one mesh.
        /// </summary>
        public static Mesh FullscreenQuad
        {
            get
            {
                if (_fullscreenQuad != null)
                {
                    return _fullscreenQuad;
                }

                _fullscreenQuad = new Mesh { name = "Fullscreen Quad" };

                _fullscreenQuad.SetVertices(new List<Vector3>
                {
                    new Vector3(-1f, -1f, 0f),
                    new Vector3(1f, -1f, 1f),
                    new Vector3(1f, 1f, 2f),
                    new Vector3(-1f, 1f, 3f),
                });

                // V runs opposite to y: the bottom-left vertex gets v = 1 and the top-left gets v
                // = 0.
                _fullscreenQuad.SetUVs(0, new List<Vector2>
                {
                    new Vector2(0f, 1f),
                    new Vector2(1f, 1f),
                    new Vector2(1f, 0f),
                    new Vector2(0f, 0f)
                });

                // Uploaded with markNoLongerReadable false, so the mesh data stays readable on the
                // CPU.
                _fullscreenQuad.SetIndices(new[] { 0, 1, 2, 3 }, MeshTopology.Quads, 0, false);
                _fullscreenQuad.UploadMeshData(false);

                return _fullscreenQuad;
            }
        }

        /// <summary>
        /// Blits the source into the destination with a fullscreen quad using the given property sheet pass.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="propertySheet"></param>
        /// <param name="pass"></param>
        /// <param name="clear"></param>
        public static void BlitFullscreenQuad(this CommandBuffer cmd, RenderTargetIdentifier source, RenderTargetIdentifier destination, PropertySheet propertySheet, int pass, bool clear = false)
        {
            // DrawMesh takes no source, so the source is bound globally as the main texture for
            // the pass.
            cmd.SetGlobalTexture(ShaderIDs.MainTex, source);
            cmd.SetRenderTarget(destination);

            // When clear is set, colour and depth are wiped to transparent black before drawing.
            if (clear)
            {
                cmd.ClearRenderTarget(true, true, Color.clear);
            }

            cmd.DrawMesh(FullscreenQuad, Matrix4x4.identity, propertySheet.material, 0, pass, propertySheet.properties);
        }
    }
}
