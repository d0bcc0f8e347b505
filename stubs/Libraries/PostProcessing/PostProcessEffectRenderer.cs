// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessEffectRenderer<T> (Post-processing Stack v2): the drawing half of a custom effect.
namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Draws an effect from its settings into a <see cref="PostProcessRenderContext"/>.
    /// </summary>
    public abstract class PostProcessEffectRenderer<T> where T : PostProcessEffectSettings
    {
        /// <summary>The settings this renderer draws with.</summary>
        public T settings { get; internal set; }

        /// <summary>Records the effect's commands into the context's command buffer.</summary>
        public abstract void Render(PostProcessRenderContext context);
    }
}
