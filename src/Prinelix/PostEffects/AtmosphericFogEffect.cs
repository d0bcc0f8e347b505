/*
 * Renders the fog as one full-screen pass. Each frame it looks up the fog shader, passes the
 * inverted height and start distance from the settings, and blits source to destination inside a
 * named profiling sample.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
	public class AtmosphericFogEffect : PostProcessEffectRenderer<AtmosphericFogSettings>
	{
		public override void Render(PostProcessRenderContext context)
		{
			CommandBuffer cmd = context.command;
			cmd.BeginSample("AtmosphericFogPostEffect");
			
			Shader shader = Shader.Find("Prinelix Team/Post Effects/Atmospheric Fog");
			PropertySheet sheet = context.propertySheets.Get(shader);
			
			// Invert as we're changing the formula from exp^-((d-h) / (1 / z)) to exp^-((d-h) * z) for performance reasons.
			sheet.properties.SetFloat("_Height", 1 / settings.Height);
			// Negative start distances are clamped to 0 before inverting. For example, the default
			// 200 becomes 0.005.
			sheet.properties.SetFloat("_StartDistance", 1 / Mathf.Max(settings.StartDistance, 0));
			
			cmd.BlitFullscreenQuad(context.source, context.destination, sheet, 0);
			cmd.EndSample("AtmosphericFogPostEffect");
		}
	}
}
