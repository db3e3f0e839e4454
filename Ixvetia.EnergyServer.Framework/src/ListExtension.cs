/*
 * Reports whether a list or a grouping contains an item that fails a predicate.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ListExtension
    {
        #region Public Methods

        /// <summary>
        /// Stops at the first item for which the predicate is false and returns true; an empty
        /// source gives false. For [1, 2, 3] with x &lt; 2, it returns true at 2.
        /// </summary>
        public static Boolean DoWhile<T>(this IList<T> source, Predicate<T> predicateFunction)
        {
            return source.Any(item =>
            {
                return !predicateFunction(item);
            });
        }

        public static Boolean DoWhile<K, V>(this IGrouping<K, V> source, Predicate<V> predicateFunction)
        {
            return source.ToList().Any(item =>
            {
                return !predicateFunction(item);
            });
        }

        #endregion Public Methods
    }
}
