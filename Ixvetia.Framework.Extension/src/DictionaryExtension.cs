using System.Collections.Generic;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// Lookups that give the default value for a missing key instead of throwing.
    /// </summary>
    public static class DictionaryExtension
    {
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            return source.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Adds the key or replaces its value.
        /// </summary>
        public static void SetValue<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, TValue value)
        {
            source[key] = value;
        }
    }
}
