using System;
using System.Collections.Generic;

/// <summary>
/// Helper the Gantt chart's axis calls: the element with the smallest key of a sequence.
/// </summary>
public static partial class ExtensionHelpers
{
    /// <summary>
    /// The first element whose key is the smallest; an empty sequence gives the type's default.
    /// </summary>
    public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        var comparer = Comparer<TKey>.Default;
        TSource best = default(TSource);
        TKey bestKey = default(TKey);
        bool any = false;
        foreach (TSource item in source)
        {
            TKey key = keySelector(item);
            if (!any || comparer.Compare(key, bestKey) < 0)
            {
                best = item;
                bestKey = key;
                any = true;
            }
        }
        return best;
    }
}
