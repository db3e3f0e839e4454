/*
 * Adds helpers to non-generic lists. They add or remove a whole batch of items, copy a list into a
 * StringCollection, and join elements into separator-delimited text, either as they are or through
 * a display function. A null source or item set is treated as empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;

namespace System.Collections
{
    /// <summary>
    /// Description: IList 扩展方法 
    /// </summary>
    public static class IListExtension
    {
        /// <summary>
        /// 添加一组项
        /// </summary>
        /// <param name="source">要添加集合</param>
        /// <param name="items">要添加的项</param>
        public static void AddRange(this IList source, IEnumerable items)
        {
            // A null items sequence is a no-op. A null source throws on the first Add.
            if (items != null)
            {
                foreach (var item in items)
                {
                    source.Add(item);
                }
            }
        }
        /// <summary>
        /// 移除一组项
        /// </summary>
        /// <param name="source">要移除的集合</param>
        /// <param name="items">要移除的项</param>
        public static void RemoveRange(this IList source, IEnumerable items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Each Remove deletes only the first equal element. Duplicates in items remove
                    // that many occurrences, and items not in the list are ignored.
                    source.Remove(item);
                }
            }
        }

        public static StringCollection ToStringCollection(this IList source)
        {
            StringCollection sc = new StringCollection();

            string item;
            if (source != null)
            {
                foreach (var objItem in source)
                {
                    // Null elements pass through this cast, but any non-string element throws
                    // InvalidCastException.
                    item = (string)objItem;
                    sc.Add(item);
                }
            }

            return sc;
        }

        public static string ToString(this IList source, string separator)
        {
            var builder = new StringBuilder();
            if (source != null)
            {
                foreach (var item in source)
                {
                    // The separator follows every element, so the trailing one must be stripped
                    // afterwards.
                    builder.AppendFormat("{0}{1}", item, separator);
                }

                if (builder.Length > 0 && !string.IsNullOrEmpty(separator))
                {
                    // For example, ["a","b"] with "," builds "a,b," and removes the final comma to
                    // give "a,b".
                    builder.Remove(builder.Length - separator.Length, separator.Length);
                }
            }

            return builder.ToString();
        }

        public static string ToString<T>(this IList source, string separator, Func<T, string> display)
        {
            var builder = new StringBuilder();
            if (source != null)
            {
                // Elements are cast to T before display is called, so a mismatched element throws
                // InvalidCastException.
                foreach (T item in source)
                {
                    builder.AppendFormat("{0}{1}", display(item), separator);
                }

                if (builder.Length > 0 && !string.IsNullOrEmpty(separator))
                {
                    builder.Remove(builder.Length - separator.Length, separator.Length);
                }
            }

            return builder.ToString();
        }
    }
}
