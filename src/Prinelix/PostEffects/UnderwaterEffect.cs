/*
 * Renders the underwater look in two passes. The fog pass draws the source into a full-size
 * temporary through a fullscreen quad and binds it as _BelowTex, then the mask pass blends it with
 * the source into the destination.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    public class UnderwaterEffect : PostProcessEffectRenderer<UnderwaterSettings>
    {
        public enum Pass
        {
            UnderwaterFog,
            ApplyMask
        }

        public override void Render(PostProcessRenderContext context)
        {
            var cmd = context.command;

            cmd.BeginSample("UnderwaterPostEffect");

            var sheet = context.propertySheets.Get(Shader.Find("BravaNia/Post Effects/Underwater"));

            int rt = Shader.PropertyToID("_UnderwaterPostProcessEffect");
            cmd.GetTemporaryRT(rt, context.width, context.height, 0);
            cmd.BlitFullscreenQuad(context.source, rt, sheet, (int)Pass.UnderwaterFog);
            cmd.SetGlobalTexture("_BelowTex", rt);
            RuntimeUtilities.BlitFullscreenTriangle(cmd, context.source, context.destination, sheet, (int)Pass.ApplyMask, false);
            // Released only after the mask pass, which reads it through _BelowTex.
            cmd.ReleaseTemporaryRT(rt);

            cmd.EndSample("UnderwaterPostEffect");
        }
    }
}
