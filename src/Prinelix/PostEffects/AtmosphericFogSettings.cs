/*
 * Profile settings for the fog, rendered by AtmosphericFogEffect before transparent objects.
 * Height defaults to 80 and StartDistance to 200, and the renderer inverts both.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
	[Serializable]
	[PostProcess(typeof(AtmosphericFogEffect), PostProcessEvent.BeforeTransparent, "Prinelix Team/Atmospheric Fog", true)]
	public sealed class AtmosphericFogSettings : PostProcessEffectSettings
	{
		public FloatParameter Height = new FloatParameter { value = 80 };
		public FloatParameter StartDistance = new FloatParameter { value = 200 };
	}
}
