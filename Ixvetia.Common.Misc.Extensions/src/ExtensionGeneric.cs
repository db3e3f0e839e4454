/*
 * Apply a selector to a reference only when that reference is non-null; otherwise they return
 * null, or the value type's default.
 */
namespace Ixvetia.Common.Misc.Extensions {

    using System;

    public static class ExtensionGeneric {

        public static V Maybe<T, V>( this T source, Func<T, V> selector ) where T : class where V : class
        {
            return source != null ? selector(source) : null;
        }


        public static V MaybeValue<T, V>( this T t, Func<T, V> selector ) where T : class where V : struct
        {
            // A null input gives default(V), such as 0 for int, which looks the same as a selector
            // that returned 0.
            return t == null ? default(V) : selector(t);
        }

    }
}
