/*
 * Adds two helpers to lists. One joins elements into text with a separator between them. The other
 * removes the first element that matches a predicate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Collections.Generic
{
    /// <summary>
    /// Description: IList<T> 扩展方法
    /// </summary>
    public static class IListExtension
    {
        #region ToString
        /// <summary>
        /// ToString
        /// </summary>
        public static string ToString<T>(this IList<T> source, string separator)
        {
            var builder = new StringBuilder();
            if (source != null)
            {
                foreach (var item in source)
                {
                    // Each element is written followed by the separator, and the trailing copy is
                    // cut off afterwards. A null element is written as empty text.
                    builder.AppendFormat("{0}{1}", item, separator);
                }

                // Trims the last separator. For example, [1,2] with ", " builds "1, 2, " and ends
                // as "1, 2". A null or empty separator leaves the text as built.
                if (builder.Length > 0 && !string.IsNullOrEmpty(separator))
                {
                    builder.Remove(builder.Length - separator.Length, separator.Length);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// T ToString
        /// </summary>
        public static string ToString<T>(this IList source, string separator, Func<T, string> func)
        {
            var builder = new StringBuilder();
            if (source != null)
            {
                // Each element of the non-generic list is cast to T, which throws
                // InvalidCastException for an element of another type.
                foreach (T item in source)
                {
                    builder.AppendFormat("{0}{1}", func(item), separator);
                }

                if (builder.Length > 0 && !string.IsNullOrEmpty(separator))
                {
                    builder.Remove(builder.Length - separator.Length, separator.Length);
                }
            }

            return builder.ToString();
        }
        #endregion
        /// <summary>
        /// Remove
        /// </summary>
        public static void Remove<T>(this IList<T> source, Func<T, bool> predicate)
        {
            T item = source.FirstOrDefault(predicate);
            // The Any check stops value types from treating default(T) as a match when nothing
            // matched. A matching element that is null is left in place.
            if (item != null && source.Any(predicate))
            {
                // IList.Remove deletes the first element equal to the found item, so only one
                // element is removed per call.
                source.Remove(item);
            }
        }

    }
}
