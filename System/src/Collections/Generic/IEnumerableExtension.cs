/*
 * Adds LINQ-style helpers to any sequence: one runs an action on each item in order, and the other
 * lazily cuts a sequence into consecutive groups of a fixed size.
 */
using System;
using System.Collections.Generic;


namespace System.Collections.Generic
{
    /// <summary>
    /// IEnumerable
    /// </summary>
    public static class IEnumerableExtension
    {
        /// <summary>
        /// IEnumerable ForEach 
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="source">IEnumerable</param>
        /// <param name="action">Action</param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source) action(item);
        }
        /// <summary>
        /// IEnumerable划分
        /// </summary>
        /// <param name="count">每组个数</param>
        /// <returns>Split</returns>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, int count)
        {
            List<T> list = new List<T>();

            foreach (T item in source)
            {
                // A group is handed out only when the next item arrives. For example, five items
                // with count 2 give [a,b], [c,d], [e]. A count of zero throws
                // DivideByZeroException once a second item arrives.
                if (list.Count > 0 && list.Count % count == 0)
                {
                    yield return list;
                    // A new list is created rather than the old one cleared, so groups already
                    // handed to the caller keep their items.
                    list = new List<T>();
                }

                list.Add(item);
            }

            // This final group is always yielded, so an empty source produces one empty group.
            yield return list;
        }

    }
}
