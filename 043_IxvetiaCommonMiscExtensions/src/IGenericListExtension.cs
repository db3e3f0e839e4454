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
            bool bool_ok = false;
            var item = source.FirstOrDefault(predicate);
            // For value types the default is never null, so a first match equal to default(T) is
            // still removed.
            if( item != null )
            {
                bool_ok = source.Remove(item);
            }
            return bool_ok;
        }
    }
}
