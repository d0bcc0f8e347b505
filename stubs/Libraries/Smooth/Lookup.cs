// Stand-in for Smooth's Lookup<K, T> (Smooth.Slinq): the buffer that ToLookup fills with values grouped by key.
using System.Collections.Generic;
using Smooth.Collections;

namespace Smooth.Slinq.Buffers
{
    /// <summary>
    /// Values grouped by key; keys keep the order in which they first appeared.
    /// </summary>
    public sealed class Lookup<K, T>
    {
        private readonly List<Grouping<K, T>> _groupings = new List<Grouping<K, T>>();
        private readonly Dictionary<K, List<T>> _byKey;
        private List<T> _nullKeyValues;

        internal Lookup(IEqualityComparer<K> comparer)
        {
            _byKey = new Dictionary<K, List<T>>(comparer);
        }

        internal void Add(K key, T value)
        {
            List<T> values;
            if (key == null)
            {
                if (_nullKeyValues == null)
                {
                    _nullKeyValues = new List<T>();
                    _groupings.Add(new Grouping<K, T>(key, _nullKeyValues));
                }

                values = _nullKeyValues;
            }
            else if (!_byKey.TryGetValue(key, out values))
            {
                values = new List<T>();
                _byKey.Add(key, values);
                _groupings.Add(new Grouping<K, T>(key, values));
            }

            values.Add(value);
        }

        /// <summary>
        /// Walks the groupings in key order of first appearance; the lookup is not to be used afterwards.
        /// </summary>
        public Slinq<Grouping<K, T>> SlinqAndDispose()
        {
            return new Slinq<Grouping<K, T>>(_groupings.ToArray());
        }
    }
}
