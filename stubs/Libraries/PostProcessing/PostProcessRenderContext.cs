// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessRenderContext (Post-processing Stack v2): what a renderer draws with.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// The camera, command buffer, source and destination targets, size and sheet cache of one render.
    /// </summary>
    public sealed class PostProcessRenderContext
    {
        /// <summary>The camera being rendered.</summary>
        public Camera camera { get; set; }

        /// <summary>The command buffer the effects record into.</summary>
        public CommandBuffer command { get; set; }

        /// <summary>The target read from.</summary>
        public RenderTargetIdentifier source { get; set; }

        /// <summary>The target written to.</summary>
        public RenderTargetIdentifier destination { get; set; }

        /// <summary>Render width in pixels.</summary>
        public int width { get; set; }

        /// <summary>Render height in pixels.</summary>
        public int height { get; set; }

        /// <summary>The shared cache of property sheets.</summary>
        public PropertySheetFactory propertySheets { get; set; } = new PropertySheetFactory();
    }
}
