namespace Ixvetia.Common.Misc.Extensions {

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Definies all extension methods for IEnumerable.
    /// </summary>
    public static class IGenericEnumerableExtension
    {
        /// <summary>
        /// Runs the action on each item as the source is enumerated; a null source or action throws
        /// on first use.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach( T item in source )
            {
                action(item);
            }
        }

        /// <summary>
        /// Splits the IEnumerable<typeparamref name="T"/> into subsets of predefined size.
        /// </summary>
        /// <typeparam name="T">IEnumerable items type.</typeparam>
        /// <param name="source">Wanted enumerable.</param>
        /// <param name="chunkSize">The predefined size.</param>
        /// <returns>One or more list dependeing of source size..</returns>   
        public static IEnumerable<IEnumerable<T>> Split<T>( this IEnumerable<T> source, int chunkSize )
        {
            List<T> list = new List<T>();

            foreach( T item in source )
            {
                // A chunk is handed out only once it is full and another item arrives, so with 7
                // items and size 3 the result is 3, 3 and 1.
                if( list.Count() > 0 && (list.Count() % chunkSize) == 0 )
                {
                    yield return list;

                    list = new List<T>();
                }

                list.Add(item);
            }
            // The last chunk is always returned, so an empty source yields one empty list rather
            // than nothing.
            yield return list;
        }
    }
}
