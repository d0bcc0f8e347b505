// Stand-in for UnityEngine.Rendering.PostProcessing.PostProcessEffectSettings (Post-processing Stack v2): the base of an effect's settings in a profile.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Base of the settings of one effect; <see cref="enabled"/> switches the effect in its profile.
    /// </summary>
    [Serializable]
    public class PostProcessEffectSettings : ScriptableObject
    {
        /// <summary>Whether the effect is on; overridden on by default, value off.</summary>
        public BoolParameter enabled = new BoolParameter { overrideState = true, value = false };
    }
}
