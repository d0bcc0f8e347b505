// Stand-in for Smooth.Slinq.Slinq<T, C> (Smooth.Slinq): LINQ-like operators over a sequence, evaluated lazily.
using System;
using System.Collections.Generic;
using System.Linq;
using Smooth.Delegates;

namespace Smooth.Slinq
{
    /// <summary>
    /// A chain of query operators over a sequence. Operators that return a Slinq are lazy; the others
    /// walk the sequence when called.
    /// </summary>
    public struct Slinq<T>
    {
        private readonly IEnumerable<T> _source;

        internal Slinq(IEnumerable<T> source)
        {
            _source = source;
        }

        private IEnumerable<T> Source => _source ?? Array.Empty<T>();

        /// <summary>The elements that satisfy <paramref name="predicate"/>.</summary>
        public Slinq<T> Where(Func<T, bool> predicate)
        {
            return new Slinq<T>(Source.Where(predicate));
        }

        /// <summary>The elements that satisfy <paramref name="predicate"/> called with <paramref name="parameter"/>.</summary>
        public Slinq<T> Where<P>(DelegateFunc<T, P, bool> predicate, P parameter)
        {
            return new Slinq<T>(Source.Where(item => predicate(item, parameter)));
        }

        /// <summary>Each element mapped by <paramref name="selector"/>.</summary>
        public Slinq<U> Select<U>(Func<T, U> selector)
        {
            return new Slinq<U>(Source.Select(selector));
        }

        /// <summary>The elements after the first <paramref name="count"/>.</summary>
        public Slinq<T> Skip(int count)
        {
            return new Slinq<T>(Source.Skip(count));
        }

        /// <summary>The elements in ascending order of key; equal keys keep their order.</summary>
        public Slinq<T> OrderBy<K>(Func<T, K> selector)
        {
            return new Slinq<T>(Source.OrderBy(selector));
        }

        /// <summary>The first element that satisfies <paramref name="predicate"/>, or the default value.</summary>
        public T FirstOrDefault(Func<T, bool> predicate)
        {
            return Source.FirstOrDefault(predicate);
        }

        /// <summary>Whether any element satisfies <paramref name="predicate"/>.</summary>
        public bool Any(Func<T, bool> predicate)
        {
            return Source.Any(predicate);
        }

        /// <summary>The number of elements.</summary>
        public int Count()
        {
            return Source.Count();
        }

        /// <summary>The elements in a new list.</summary>
        public List<T> ToList()
        {
            return Source.ToList();
        }

        /// <summary>Calls <paramref name="action"/> on each element.</summary>
        public void ForEach(Action<T> action)
        {
            foreach (var item in Source)
                action(item);
        }

        /// <summary>Calls <paramref name="action"/> on each element with <paramref name="parameter"/>.</summary>
        public void ForEach<P>(DelegateAction<T, P> action, P parameter)
        {
            foreach (var item in Source)
                action(item, parameter);
        }

        /// <summary>The elements grouped by the key that <paramref name="selector"/> gives them.</summary>
        public Buffers.Lookup<K, T> ToLookup<K>(Func<T, K> selector)
        {
            var lookup = new Buffers.Lookup<K, T>(EqualityComparer<K>.Default);
            foreach (var item in Source)
                lookup.Add(selector(item), item);

            return lookup;
        }
    }
}
