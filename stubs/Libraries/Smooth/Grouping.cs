// Stand-in for Smooth's Grouping<K, T> (Smooth.Slinq): one key of a lookup with its values.
using System.Collections.Generic;

namespace Smooth.Collections
{
    /// <summary>
    /// A key and the values that had it, in their original order.
    /// </summary>
    public struct Grouping<K, T>
    {
        public readonly K key;
        public readonly List<T> values;

        public Grouping(K key, List<T> values)
        {
            this.key = key;
            this.values = values;
        }
    }
}
