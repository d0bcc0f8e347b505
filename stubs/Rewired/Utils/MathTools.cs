// Stand-in for Rewired.Utils.MathTools (Rewired input library): small geometry helpers.
using UnityEngine;

namespace Rewired.Utils
{
    /// <summary>Geometry helpers.</summary>
    public static class MathTools
    {
        /// <summary>True when <paramref name="inner"/> lies entirely inside <paramref name="outer"/>.</summary>
        public static bool RectContains(Rect outer, Rect inner)
        {
            return inner.xMin >= outer.xMin && inner.xMax <= outer.xMax
                && inner.yMin >= outer.yMin && inner.yMax <= outer.yMax;
        }
    }
}
