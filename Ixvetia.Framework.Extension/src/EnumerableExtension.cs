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
    }
}
