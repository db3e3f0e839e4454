using System;
using System.Globalization;

namespace Ixvetia.Framework.Extension
{
    public static class StringConversionExtension
    {
        /// <summary>
        /// The text converted to T (invariant culture); the default value when the text is null or
        /// does not convert.
        /// </summary>
        public static T To<T>(this string value, T defaultValue = default(T))
        {
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
