namespace Ixvetia.Common.Misc.Extensions {

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides a list of all the useful extended methods.
    /// </summary>
    public static class IGenericListExtension {

        /// <summary>
        /// Removes only the first item that matches, and returns false when none does.
        /// </summary>
        public static bool Remove<T>( this IList<T> source, Func<T, bool> predicate )
        {
            // The position of the first match is used, so a first match equal to default(T) is
            // still removed.
            for( int i = 0; i < source.Count; i++ )
            {
                if( predicate(source[i]) )
                {
                    source.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
    }
}
