/*
 * Registers a highlighter settings type with no parameters and a renderer that composites it in
 * one full-screen pass. On each render it looks up the composite shader and clears the sheet's
 * properties so no earlier values carry over. It then draws source to destination with pass 0.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
	[Serializable]
	[PostProcess(typeof(HighlighterEffect), (PostProcessEvent)3, "Highlighter", true)]
	public sealed class HighlighterSettings : PostProcessEffectSettings { }
	
	public sealed class HighlighterEffect : PostProcessEffectRenderer<HighlighterSettings>
	{
		public override void Render(PostProcessRenderContext context)
		{
			CommandBuffer cmd = context.command;
			cmd.BeginSample("HighlightingPostEffect");

			PropertySheet sheet = context.propertySheets.Get(Shader.Find("Prinelix Team/Post Effects/Highlighter Composite"));
			sheet.properties.Clear();

			RuntimeUtilities.BlitFullscreenTriangle(cmd, context.source, context.destination, sheet, 0);
			cmd.EndSample("HighlightingPostEffect");
		}
	}
}
