// Stand-in for Smooth.Slinq.Slinqable (Smooth.Slinq): starts a Slinq over a sequence.
using System.Collections.Generic;

namespace Smooth.Slinq
{
    /// <summary>
    /// Turns sequences (arrays, lists, dictionaries, key collections...) into <see cref="Slinq{T}"/>.
    /// </summary>
    public static class Slinqable
    {
        /// <summary>A Slinq over the elements of <paramref name="source"/>, in its order.</summary>
        public static Slinq<T> Slinq<T>(this IEnumerable<T> source)
        {
            return new Slinq<T>(source);
        }
    }
}
