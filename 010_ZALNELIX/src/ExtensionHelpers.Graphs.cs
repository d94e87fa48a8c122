using System;
using System.Collections.Generic;

/// <summary>
/// Helpers the axis graph views call: the element with the largest key of a sequence.
/// </summary>
public static partial class ExtensionHelpers
{
    /// <summary>
    /// The first element whose key is the largest; an empty sequence throws, as Max does.
    /// </summary>
    public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        var comparer = Comparer<TKey>.Default;
        using (var e = source.GetEnumerator())
        {
            if (!e.MoveNext())
                throw new InvalidOperationException("Sequence contains no elements");
            TSource best = e.Current;
            TKey bestKey = keySelector(best);
            while (e.MoveNext())
            {
                TKey key = keySelector(e.Current);
                if (comparer.Compare(key, bestKey) > 0)
                {
                    best = e.Current;
                    bestKey = key;
                }
            }
            return best;
        }
    }
}
