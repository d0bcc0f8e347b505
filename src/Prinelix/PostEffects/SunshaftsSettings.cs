/*
 * Post-process settings for SunshaftsEffect, applied after the stack; the defaults give
 * full-resolution buffers, two iterations and a blur radius of 2.5.
 */
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    [System.Serializable]
    [PostProcess(typeof(SunshaftsEffect), PostProcessEvent.AfterStack, "Unity/Legacy/Sunshafts", true)]
    public class SunshaftsSettings : PostProcessEffectSettings
    {
        public IntParameter Downsampling = new IntParameter { value = 1 };

        /// <summary>
        /// The inspector slider is limited to 1..4 iterations, and each iteration runs two blur
        /// passes.
        /// </summary>
        [UnityEngine.Range(1, 4)]
        public IntParameter BlurIterations = new IntParameter { value = 2 };

        public FloatParameter BlurRadius = new FloatParameter { value = 2.5f };
        
        public FloatParameter DistanceFalloff = new FloatParameter { value = 0.75f };

        public FloatParameter Intensity = new FloatParameter { value = 1.15f };
    }
}
