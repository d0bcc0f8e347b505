using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// Blurs the source where the mask is white and blends the result over it by Alpha.
    /// </summary>
    public class BlurEffect : PostProcessEffectRenderer<BlurSettings>
    {
        /// <summary>
        /// Values are used as shader pass indices, so the order must match the shader.
        /// </summary>
        public enum Mode
        {
            Blur,
        }

        public override void Render(PostProcessRenderContext context)
        {
            var cmd = context.command;
            cmd.BeginSample("BlurEffect");

            var sheet = context.propertySheets.Get("BravaNia/Post Effects/Blur");

            sheet.properties.SetFloat("_Alpha", settings.Alpha);
            sheet.properties.SetTexture("_BlurMask", settings.BlurMask.value);

            RuntimeUtilities.BlitFullscreenTriangle(cmd, context.source, context.destination, sheet, (int)Mode.Blur);

            cmd.EndSample("BlurEffect");
        }
    }
}
