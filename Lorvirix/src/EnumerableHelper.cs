/*
 * Implements LINQ-style operators as static methods over sequences, with a private Sequence
 * wrapper so that calls can be chained. Each operator that returns IEnumerableHelper checks its
 * arguments at once, then hands Sequence a lambda that calls a private iterator. The work
 * therefore runs only when the result is enumerated, and it runs again on every enumeration.
 * Sequence's instance methods pass the Sequence itself back into the static methods, so a chain
 * becomes nested Sequences, each pulling from the one before it. Any, Count, FirstOrDefault,
 * ToArray, ToList and ToDictionary consume their source immediately.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvirix
{
    public static class EnumerableHelper
    {
        /// <summary>
        /// Serves as projection, predicate, key selector and child lookup throughout the helper.
        /// </summary>
        public delegate TResult Selector<T, TResult>(T arg);

        /// <summary>
        /// Answers from the length or count when one is available, without enumerating. A type that
        /// implements only the generic ICollection&lt;T&gt; falls through to enumeration.
        /// </summary>
        public static bool Any<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);

            if (source is Array array)
                return array.Length > 0;

            if (source is ICollection collection)
                return collection.Count > 0;

            // At most one element is pulled, and the enumerator is disposed. Any side effects of
            // producing that element take place.
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
                return enumerator.MoveNext();
        }

        /// <summary>
        /// An element that cannot be cast throws only when enumeration reaches it, not here.
        /// </summary>
        public static IEnumerableHelper<TResult> Cast<TResult>(IEnumerable source)
        {
            Guard.DenyNull(source, nameof(source), false);
            return new Sequence<TResult>(() => CastIterator<TResult>(source));
        }

        /// <summary>
        /// Elements that already are TResult pass unchanged, and all others go through
        /// Convert.ChangeType.
        /// </summary>
        public static IEnumerableHelper<TResult> Convert<TResult>(IEnumerable source)
        {
            Guard.DenyNull(source, nameof(source), false);
            return new Sequence<TResult>(() => ConvertIterator<TResult>(source));
        }

        public static int Count<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);

            // Sequence is neither an array nor an ICollection, so a chained Count() always walks
            // the sequence.
            if (source is Array array)
                return array.Length;

            if (source is ICollection collection)
                return collection.Count;

            // Counts by walking every element, so an endless sequence never returns.
            var count = 0;
            IEnumerator<TSource> enumerator = source.GetEnumerator();
            while (enumerator.MoveNext())
                count++;
            return count;
        }

        /// <summary>
        /// Unlike the generic overload, every element goes through ChangeType, even one already of
        /// conversionType, and results are typed as object.
        /// </summary>
        public static IEnumerableHelper<object> Convert(IEnumerable source, Type conversionType)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(conversionType, nameof(conversionType), false);
            return new Sequence<object>(() => ConvertIterator(source, conversionType));
        }

        public static IEnumerableHelper<TResult> Distinct<TResult>(IEnumerable<TResult> source)
        {
            Guard.DenyNull(source, nameof(source), false);
            return new Sequence<TResult>(() => DistinctIterator(source));
        }

        /// <summary>
        /// Returns default(TSource) when the source is empty, for example null or 0. Arrays and
        /// lists are read by index instead of being enumerated.
        /// </summary>
        public static TSource FirstOrDefault<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);

            if (source is Array array)
                return array.Length > 0 ? (TSource)array.GetValue(0) : default(TSource);

            if (source is IList list)
                return list.Count > 0 ? (TSource)list[0] : default(TSource);

            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
                if (enumerator.MoveNext())
                    return enumerator.Current;

            return default(TSource);
        }

        /// <summary>
        /// Stops at the first match. Returns default(TSource) both when nothing matches and when
        /// the match itself equals the default.
        /// </summary>
        public static TSource FirstOrDefault<TSource>(IEnumerable<TSource> source, Predicate<TSource> predicate)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(predicate, nameof(predicate), false);

            foreach (TSource current in source)
            {
                if (predicate(current))
                    return current;
            }

            return default(TSource);
        }

        /// <summary>
        /// Wraps the source without copying it, so each enumeration re-reads it and later changes
        /// to the source show through.
        /// </summary>
        public static IEnumerableHelper<TSource> Of<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);
            return new Sequence<TSource>(source);
        }

        public static IEnumerableHelper<TSource> Of<TSource>(params TSource[] source)
        {
            // Without the cast, the array would bind back to this params overload and recurse. For
            // example, Of(1, 2, 3) yields 1, 2, 3.
            return Of<TSource>((IEnumerable<TSource>)source);
        }

        public static IEnumerableHelper<TResult> Select<TSource, TResult>(IEnumerable<TSource> source, Selector<TSource, TResult> selector)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(selector, nameof(selector), false);
            return new Sequence<TResult>(() => SelectIterator(source, selector));
        }

        public static TSource[] ToArray<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);
            // Makes a snapshot, so later changes to the source do not affect the array.
            return new List<TSource>(source).ToArray();
        }

        /// <summary>
        /// Keys must be non-null and unique. For keys "a", "b", "a", Dictionary.Add throws on the
        /// third element, and the partly filled dictionary is discarded.
        /// </summary>
        public static IDictionary<TKey, TSource> ToDictionary<TSource, TKey>(IEnumerable<TSource> source, Selector<TSource, TKey> keySelector)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(keySelector, nameof(keySelector), false);

            var result = new Dictionary<TKey, TSource>();
            foreach (TSource current in source)
            {
                TKey key = keySelector(current);
                Guard.DenyNull(key, nameof(key), false);
                result.Add(key, current);
            }

            return result;
        }

        public static List<TSource> ToList<TSource>(IEnumerable<TSource> source)
        {
            Guard.DenyNull(source, nameof(source), false);
            return new List<TSource>(source);
        }

        /// <summary>
        /// Yields a depth-first pre-order walk in which each element is followed by all its
        /// descendants. If A has children B and C and B has child D, the result is A, B, D, C.
        /// </summary>
        public static IEnumerableHelper<TSource> Traverse<TSource>(IEnumerable<TSource> source,
            Selector<TSource, IEnumerable<TSource>> selector)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(selector, nameof(selector), false);
            return new Sequence<TSource>(() => TraverseIterator(source, selector));
        }

        public static IEnumerableHelper<TSource> Where<TSource>(IEnumerable<TSource> source,
            Selector<TSource, bool> predicate)
        {
            Guard.DenyNull(source, nameof(source), false);
            Guard.DenyNull(predicate, nameof(predicate), false);
            return new Sequence<TSource>(() => WhereIterator(source, predicate));
        }

        /// <summary>
        /// For value types the boxed value must be exactly TResult, so a boxed int cannot be cast
        /// to long here.
        /// </summary>
        static IEnumerable<TResult> CastIterator<TResult>(IEnumerable source)
        {
            foreach (object value in source)
                yield return (TResult)value;
        }

        static IEnumerable<TResult> ConvertIterator<TResult>(IEnumerable source)
        {
            Type type = typeof(TResult);
            foreach (object value in source)
            {
                // A null value is never TResult in this test, so null goes through ChangeType.
                if (value is TResult)
                {
                    yield return (TResult)value;
                }
                else
                {
                    yield return (TResult)System.Convert.ChangeType(value, type);
                }
            }
        }
        
        static IEnumerable<object> ConvertIterator(IEnumerable source, Type conversionType)
        {
            foreach (object value in source)
                yield return System.Convert.ChangeType(value, conversionType);
        }

        /// <summary>
        /// Contains no yield, so on each enumeration it builds the whole list first and returns it.
        /// The first occurrence of each value keeps its order, so 3, 1, 3, 2, 1 becomes 3, 1, 2.
        /// Each Contains call scans the list with default equality, so the cost grows with the
        /// square of the element count.
        /// </summary>
        static IEnumerable<TResult> DistinctIterator<TResult>(IEnumerable<TResult> source)
        {

            var accumulator = new List<TResult>();
            foreach (TResult current in source)
            {
                if (accumulator.Contains(current))
                    continue;

                accumulator.Add(current);
            }

            return accumulator;
        }

        static IEnumerable<TResult> SelectIterator<TSource, TResult>(IEnumerable<TSource> source,
            Selector<TSource, TResult> selector)
        {
            // Calls the selector once per element on every enumeration, so results are never
            // cached.
            foreach (TSource current in source)
                yield return selector(current);
        }

        static IEnumerable<TSource> TraverseIterator<TSource>(IEnumerable<TSource> source,
            Selector<TSource, IEnumerable<TSource>> selector)
        {
            // A leaf must return an empty sequence, because a null from the selector fails in the
            // inner foreach. A cycle of children never ends, and each level of depth adds one
            // nested iterator.
            foreach (TSource element in source)
            {
                yield return element;

                foreach (TSource child in TraverseIterator(selector(element), selector))
                    yield return child;
            }
        }

        static IEnumerable<TSource> WhereIterator<TSource>(IEnumerable<TSource> source, Selector<TSource, bool> predicate)
        {
            foreach (TSource current in source)
                if (predicate(current))
                    yield return current;
        }

        /// <summary>
        /// Holds exactly one of provider or source, depending on which constructor built it.
        /// </summary>
        private sealed class Sequence<TSource> : IEnumerableHelper<TSource>
        {
            /// <summary>
            /// Builds a fresh underlying sequence each time it is invoked.
            /// </summary>
            public delegate IEnumerable<TSource> Provider();

            Provider provider;
            IEnumerable<TSource> source;

            public Sequence(Provider provider)
            {
                Guard.DenyNull(provider, nameof(provider), false);
                this.provider = provider;
            }

            public Sequence(IEnumerable<TSource> source)
            {
                Guard.DenyNull(source, nameof(source), false);
                this.source = source;
            }

            /// <summary>
            /// Sequence is neither an array nor an ICollection, so this always pulls up to one
            /// element through the pipeline.
            /// </summary>
            public bool Any()
            {
                return EnumerableHelper.Any(this);
            }

            public IEnumerableHelper<TResult> Cast<TResult>()
            {
                return EnumerableHelper.Cast<TResult>(this);
            }

            public IEnumerableHelper<TResult> Convert<TResult>()
            {
                // Dispatches to the generic conversion, which passes through elements already of
                // TResult unchanged.
                return EnumerableHelper.Convert<TResult>((IEnumerable)this);
            }

            public IEnumerableHelper<object> Convert(Type conversionType)
            {
                return EnumerableHelper.Convert((IEnumerable)this, conversionType);
            }

            public IEnumerableHelper<TSource> Distinct()
            {
                return EnumerableHelper.Distinct(this);
            }

            public TSource FirstOrDefault()
            {
                return EnumerableHelper.FirstOrDefault<TSource>(this);
            }

            public TSource FirstOrDefault(Predicate<TSource> predicate)
            {
                return EnumerableHelper.FirstOrDefault<TSource>(this, predicate);
            }

            public IEnumerator<TSource> GetEnumerator()
            {
                // A wrapped source takes precedence. Otherwise the provider is invoked anew, so
                // each enumeration re-runs the upstream iterators.
                if (source != null)
                    return source.GetEnumerator();

                return provider().GetEnumerator();
            }

            /// <summary>
            /// Forwards to the generic enumerator so that non-generic foreach and the Cast and
            /// Convert iterators see the same elements.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public IEnumerableHelper<TResult> Select<TResult>(Selector<TSource, TResult> selector)
            {
                return EnumerableHelper.Select(this, selector);
            }

            public TSource[] ToArray()
            {
                return EnumerableHelper.ToArray(this);
            }

            /// <summary>
            /// Enumerates this chain once and throws on a null or duplicate key, as in the static
            /// overload.
            /// </summary>
            public IDictionary<TKey, TSource> ToDictionary<TKey>(Selector<TSource, TKey> keySelector)
            {
                return EnumerableHelper.ToDictionary(this, keySelector);
            }

            public List<TSource> ToList()
            {
                return EnumerableHelper.ToList(this);
            }

            public IEnumerableHelper<TSource> Traverse(Selector<TSource, IEnumerable<TSource>> selector)
            {
                return EnumerableHelper.Traverse(this, selector);
            }

            /// <summary>
            /// Takes a Selector returning bool, not a Predicate, unlike FirstOrDefault.
            /// </summary>
            public IEnumerableHelper<TSource> Where(Selector<TSource, bool> selector)
            {
                return EnumerableHelper.Where(this, selector);
            }
        }
    }
}
