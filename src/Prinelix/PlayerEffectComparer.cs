/*
 * Treats two player effects as equal when their Names match. Two nulls also count as equal.
 */
using System.Collections.Generic;

namespace Prinelix
{
    public class PlayerEffectComparer : IEqualityComparer<PlayerEffect>
    {
        #region Implementation of IEqualityComparer<in PlayerEffect>

        public bool Equals(PlayerEffect a, PlayerEffect b)
        {
            return a?.Name == b?.Name;
        }

        public int GetHashCode(PlayerEffect obj)
        {
            // Needs a non-null effect with a non-null Name.
            return obj.Name.GetHashCode();
        }

        #endregion
    }
}
