/*
 * Settings with no parameters that only switch UnderwaterEffect on or off; the effect runs before
 * transparent geometry.
 */
using System;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    [Serializable]
    [PostProcess(typeof(UnderwaterEffect), PostProcessEvent.BeforeTransparent, "BravaNia/Underwater", true)]
    public sealed class UnderwaterSettings : PostProcessEffectSettings
    {

    }
}
