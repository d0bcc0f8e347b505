// Stand-in for UnityEngine.Rendering.CommandBuffer (Unity engine): a list of rendering commands; nothing is drawn, so it records nothing but its name.
namespace UnityEngine.Rendering
{
    /// <summary>A buffer of rendering commands. There is no renderer to run them, so the calls record nothing.</summary>
    public class CommandBuffer
    {
        /// <summary>The buffer's name.</summary>
        public string name { get; set; } = string.Empty;

        /// <summary>Frees the buffer (there is nothing to free).</summary>
        public void Release()
        {
        }

        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest)
        {
        }

        public void SetRenderTarget(RenderTargetIdentifier rt)
        {
        }

        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }

        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass)
        {
        }

        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass, MaterialPropertyBlock properties)
        {
        }

        public void SetGlobalTexture(string name, RenderTargetIdentifier value)
        {
        }

        public void SetGlobalTexture(int nameID, RenderTargetIdentifier value)
        {
        }

        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer)
        {
        }

        public void ReleaseTemporaryRT(int nameID)
        {
        }

        public void BeginSample(string name)
        {
        }

        public void EndSample(string name)
        {
        }
    }
}
