// Stand-in for UnityEngine.Graphics (Unity engine): drawing calls; there is no GPU, so they draw nothing.
namespace UnityEngine
{
    /// <summary>Immediate drawing. There is no GPU, so nothing is drawn.</summary>
    public static class Graphics
    {
        /// <summary>Copies a texture into a render target; nothing is drawn.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        /// <summary>Draws a texture into a render target through a material; nothing is drawn.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }
}
