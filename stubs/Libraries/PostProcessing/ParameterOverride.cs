// Stand-in for UnityEngine.Rendering.PostProcessing.ParameterOverride<T> (Post-processing Stack v2): a value with an override flag.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// A settings value that a profile may override; <see cref="Override"/> sets the value and marks it overridden.
    /// </summary>
    [Serializable]
    public class ParameterOverride<T>
    {
        /// <summary>The current value.</summary>
        public T value;

        /// <summary>True once the value overrides the default.</summary>
        public bool overrideState;

        /// <summary>Sets the value and marks it overridden.</summary>
        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }

        public static implicit operator T(ParameterOverride<T> prop)
        {
            return prop.value;
        }
    }
}
