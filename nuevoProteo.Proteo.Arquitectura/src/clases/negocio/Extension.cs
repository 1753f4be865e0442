/*
 * Adds a lazy DistinctBy extension that yields only the first element for each key produced by
 * keySelector, keeping source order.
 */
using System;
using System.Collections.Generic;

namespace nuevoProteo.Proteo.Arquitectura.clases.negocio
{
    public static class Extension
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already seen, so keys 1, 2, 1 yield only the
                // first two elements.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
