/*
 * Renders sunshafts from the current sun or moon in three stages. A depth pass copies the source
 * into a downsampled temporary, radial blur passes then ping-pong between temporaries with a
 * growing radius, and a screen pass combines the blurred result, bound as _ColorBuffer, with the
 * source. The light's viewport position and the distance falloff go into _SunPosition, and its
 * linear colour scaled by Intensity goes into _SunColor.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    public class SunshaftsEffect : PostProcessEffectRenderer<SunshaftsSettings>
    {
        /// <summary>
        /// The values are cast to shader pass indices, so their order follows the passes of the
        /// sunshafts shader.
        /// </summary>
        public enum Pass
        {
            Screen,
            RadialBlur,
            Depth,
        }

        public override void Render(PostProcessRenderContext context)
        {
            var cmd = context.command;
            cmd.BeginSample("SunshaftsEffect");

            // Integer division: Downsampling 2 on a 1920x1080 target gives 960x540 buffers;
            // Downsampling must be at least 1, because 0 throws.
            int width = context.width / settings.Downsampling;
            int height = context.height / settings.Downsampling;

            var sunTransform = Atmosphere.Instance.CurrentIlluminary.Transform;
            // Viewport x and y run 0..1 across the screen; z is the distance in front of the
            // camera and is negative when the light is behind it.
            var sunDirection = context.camera.WorldToViewportPoint(sunTransform.position);

            var sheet = context.propertySheets.Get("BravaNia/Post Effects/Sunshafts");
            
            sheet.properties.SetVector("_BlurRadius4", new Vector4(1, 1, 0, 0) * settings.BlurRadius);
            sheet.properties.SetVector("_SunPosition", new Vector4(sunDirection.x, sunDirection.y, sunDirection.z, settings.DistanceFalloff));
            sheet.properties.SetVector("_SunThreshold", new Color(0.87f, 0.74f, 0.65f));
            
            // With BlurRadius 2.5 the first blur uses 2.5/768, about 0.00326.
            float offset = settings.BlurRadius * (1.0f / 768.0f);
            sheet.properties.SetVector("_BlurRadius4", new Vector4(offset, offset, 0.0f, 0.0f));
            
            int rtid = Shader.PropertyToID("_SunshaftsBlitSource");
            cmd.GetTemporaryRT(rtid, width, height, 0);
            RuntimeUtilities.BlitFullscreenTriangle(cmd, context.source, rtid, sheet, (int)Pass.Depth);            

            // each iteration takes 2 * 6 samples
            // we update _BlurRadius each time to cheaply blur the image
            var iterationId = 0;
            // Each iteration runs two blurs and releases each input once it is read, so at most
            // two temporaries are alive at a time and rtid ends up naming the last output.
            for (int i = 0; i < (int)settings.BlurIterations.value; i++)
            {
                // A running counter gives each blur target its own property ID within one render.
                var radiusId = Shader.PropertyToID("_SunshaftsIteration" + iterationId++);

                cmd.GetTemporaryRT(radiusId, width, height, 0);
                RuntimeUtilities.BlitFullscreenTriangle(cmd, rtid, radiusId, sheet, (int)Pass.RadialBlur);
                cmd.ReleaseTemporaryRT(rtid);

                // The radius grows with each blur; with BlurRadius 2.5 and i = 0 this gives
                // 15/768, about 0.0195, and the next assignment gives 30/768, about 0.039.
                offset = settings.BlurRadius * (((float)i * 2.0f + 1.0f) * 6.0f) / 768.0f;
                sheet.properties.SetVector("_BlurRadius4", new Vector4(offset, offset, 0.0f, 0.0f));

                rtid = Shader.PropertyToID("_SunshaftsIteration" + iterationId++);
                cmd.GetTemporaryRT(rtid, width, height, 0);
                RuntimeUtilities.BlitFullscreenTriangle(cmd, radiusId, rtid, sheet, (int)Pass.RadialBlur);
                cmd.ReleaseTemporaryRT(radiusId);

                offset = settings.BlurRadius * (((float)i * 2.0f + 2.0f) * 6.0f) / 768.0f;
                sheet.properties.SetVector("_BlurRadius4", new Vector4(offset, offset, 0.0f, 0.0f));
            }

            Color sunTint = Atmosphere.Instance.CurrentIlluminary.Light.color.linear;

            // A negative z means the light is behind the camera, so the colour is zeroed and the
            // shafts add nothing.
            var sunColor = sunDirection.z >= 0 ? new Vector4(sunTint.r, sunTint.g, sunTint.b, sunTint.a) * settings.Intensity : Vector4.zero;
            
            sheet.properties.SetVector("_SunColor", sunColor);

            // rtid names the last blurred texture, or the depth-pass output if BlurIterations is
            // 0.
            cmd.SetGlobalTexture("_ColorBuffer", rtid);
            RuntimeUtilities.BlitFullscreenTriangle(cmd, context.source, context.destination, sheet, (int)Pass.Screen);
            cmd.ReleaseTemporaryRT(rtid);

            cmd.EndSample("SunshaftsEffect");
        }
    }
}
