/*
 * Null-propagating selectors return default(V) for a null object, otherwise the selector's result,
 * covering reference and value results.
 */
using System;

namespace System
{
    public static class ExtensionGeneric
    {
        public static V Maybe<T, V>(this T t, Func<T, V> selector) where T : class where V : class
        {
            return t == null ? default(V) : selector(t);
        }

        public static V MaybeValue<T, V>(this T t, Func<T, V> selector) where T : class where V : struct
        {
            return t == null ? default(V) : selector(t);
        }
    }
}
