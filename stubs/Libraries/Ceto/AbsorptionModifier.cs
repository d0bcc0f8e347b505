// Stand-in for Ceto.AbsorptionModifier (Ceto ocean asset): how the water absorbs light; values kept.
using System;
using UnityEngine;

namespace Ceto
{
    /// <summary>
    /// The tint of the light absorbed by the water.
    /// </summary>
    [Serializable]
    public struct AbsorptionModifier
    {
        /// <summary>The absorption tint.</summary>
        public Color tint;
    }
}
