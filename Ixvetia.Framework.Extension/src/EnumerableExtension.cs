using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// Sequence helpers that tolerate empty or missing sequences.
    /// </summary>
    public static class EnumerableExtension
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static T MinOrDefault<T>(this IEnumerable<T> source, T defaultValue)
        {
            return source.DefaultIfEmpty(defaultValue).Min();
        }

        public static TResult MinOrDefault<T, TResult>(this IEnumerable<T> source, System.Func<T, TResult> selector)
        {
            return source.Select(selector).DefaultIfEmpty().Min();
        }

        /// <summary>
        /// The items and, depth first, all items below them, gathered into a list before it is
        /// returned, so callers may change the children while they walk the result.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> children)
        {
            var result = new List<T>();
            foreach (T item in source)
            {
                result.Add(item);
                result.AddRange(children(item).Descendants(children));
            }
            return result;
        }
    }
}
