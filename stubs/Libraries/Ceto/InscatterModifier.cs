// Stand-in for Ceto.InscatterModifier (Ceto ocean asset): the light scattered in the water; values kept.
using System;
using UnityEngine;

namespace Ceto
{
    /// <summary>
    /// The colour of the light scattered into view by the water.
    /// </summary>
    [Serializable]
    public struct InscatterModifier
    {
        /// <summary>The inscatter colour.</summary>
        public Color color;
    }
}
