namespace Ixvetia.Common.Misc.Extensions {

    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Linq;

    public static class IListExtension {

        #region Extension Methods.

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="source">The list.</param>
        /// <param name="items">The items.</param>
        public static void AddRange( this IList source, IEnumerable items )
        {
            // A null list or null items are ignored rather than throwing.
            if( source != null && items != null )
            {
                foreach( var item in items )
                {
                    source.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes the range.
        /// </summary>
        /// <param name="source">The list.</param>
        /// <param name="items">The items.</param>
        public static void RemoveRange( this IList source, IEnumerable items )
        {
            if( source != null && items != null )
            {
                foreach( var item in items )
                {
                    // Each item is passed to IList.Remove separately, which removes only the first
                    // equal element, so duplicates in the list remain unless listed again.
                    source.Remove(item);
                }
            }
        }

        /// <summary>
        /// Converts the list into stringcollection.
        /// </summary>
        /// <param name="source">The list.</param>
        public static StringCollection ToStringCollection( this IList source )
        {
            var result = new StringCollection();
            if( source != null )
            {
                // The foreach casts each element to string, so a non-string element throws
                // InvalidCastException; null elements are added as null.
                foreach( string item in source )
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Convert the IList into string using toString and the specified separator.
        /// </summary>
        public static string ToString( this IList source, string separator )
        {
            var result = string.Empty;
            if( source != null )
            {
                // Null elements are skipped, so a list of "a", null and "b" with separator ","
                // becomes "a,b".
                string[] strings = source.Cast<object>()
                                   .Where(item => item != null)
                                   .Select(item => item.ToString())
                                   .ToArray();
                result = string.Join(separator, strings);
            }
            return result;
        }

        /// <summary>
        /// Convert the IList into string using toString and the specified separator.
        /// </summary>
        public static string ToString<T>( this IList source, string separator, Func<T, string> ToString )
        {
            var result = string.Empty;
            if( source != null )
            {
                // OfType skips null elements and those not of type T, so the null filter that
                // follows never removes anything.
                string[] texts = source.OfType<T>()
                                 .Where(item => item != null)
                                 .Select(item => ToString(item))
                                 .ToArray();
                result = string.Join(separator, texts);
            }
            return result;
        }


        /// <summary>
        /// Check if IList is null or empty.
        /// </summary>
        /// <returns>True or False.</returns>
        public static bool IsNullOrEmpty<T>( this System.Collections.Generic.IList<T> items )
        {
            // Any() on a non-null list checks only whether it has a first element.
            return items == null || !items.Any();
        }

        #endregion
    }
}
