using System;
using System.Collections.Generic;

namespace Ixvetia.Framework.Extension
{
    public static class EnumerableExtension
    {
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
