using System;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    /// <summary>
    /// Blur behind menus: the mask chooses where the picture is blurred and Alpha fades the whole
    /// blur in and out.
    /// </summary>
    [Serializable]
    [PostProcess(typeof(BlurEffect), PostProcessEvent.AfterStack, "BravaNia/Blur", true)]
    public sealed class BlurSettings : PostProcessEffectSettings
    {
        public TextureParameter BlurMask = new TextureParameter();

        public FloatParameter Alpha = new FloatParameter { value = 1f };
    }
}
