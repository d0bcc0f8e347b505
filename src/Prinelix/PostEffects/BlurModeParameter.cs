/*
 * Lets BlurEffect.Mode values be stored and overridden as post-processing profile parameters.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
	[Serializable]
	public sealed class BlurModeParameter : ParameterOverride<BlurEffect.Mode> { }
}
