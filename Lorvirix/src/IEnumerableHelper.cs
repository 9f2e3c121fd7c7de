using System;
using System.Collections.Generic;

namespace Lorvirix
{
    /// <summary>
    /// A sequence whose members chain the static methods of <see cref="EnumerableHelper"/>.
    /// </summary>
    public interface IEnumerableHelper<T> : IEnumerable<T>
    {
        bool Any();

        IEnumerableHelper<T> Distinct();

        T FirstOrDefault(Predicate<T> predicate);

        IEnumerableHelper<TResult> Select<TResult>(EnumerableHelper.Selector<T, TResult> selector);

        T[] ToArray();

        List<T> ToList();

        IEnumerableHelper<T> Traverse(EnumerableHelper.Selector<T, IEnumerable<T>> selector);

        IEnumerableHelper<T> Where(EnumerableHelper.Selector<T, bool> selector);
    }
}
