// Stand-in for UnityEngine.Rendering.PostProcessing.RuntimeUtilities (Post-processing Stack v2): fullscreen blits into a command buffer.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Helpers that record fullscreen draws into a command buffer.
    /// </summary>
    public static class RuntimeUtilities
    {
        private static Mesh _fullscreenTriangle;

        /// <summary>One triangle that covers the whole screen, built on first use.</summary>
        private static Mesh FullscreenTriangle
        {
            get
            {
                if (_fullscreenTriangle != null)
                {
                    return _fullscreenTriangle;
                }

                _fullscreenTriangle = new Mesh { name = "Fullscreen Triangle" };
                _fullscreenTriangle.SetVertices(new List<Vector3>
                {
                    new Vector3(-1f, -1f, 0f),
                    new Vector3(-1f, 3f, 0f),
                    new Vector3(3f, -1f, 0f),
                });
                _fullscreenTriangle.SetIndices(new[] { 0, 1, 2 }, MeshTopology.Triangles, 0, false);
                _fullscreenTriangle.UploadMeshData(false);
                return _fullscreenTriangle;
            }
        }

        /// <summary>
        /// Records a draw of the sheet's pass over the whole destination, reading the source as _MainTex.
        /// </summary>
        public static void BlitFullscreenTriangle(this CommandBuffer cmd, RenderTargetIdentifier source, RenderTargetIdentifier destination, PropertySheet propertySheet, int pass, bool clear = false)
        {
            cmd.SetGlobalTexture(ShaderIDs.MainTex, source);
            cmd.SetRenderTarget(destination);

            if (clear)
            {
                cmd.ClearRenderTarget(true, true, Color.clear);
            }

            cmd.DrawMesh(FullscreenTriangle, Matrix4x4.identity, propertySheet.material, 0, pass, propertySheet.properties);
        }
    }
}
