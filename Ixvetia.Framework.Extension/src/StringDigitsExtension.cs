using System.Text.RegularExpressions;

namespace Ixvetia.Framework.Extension
{
    /// <summary>
    /// Digit suffixes and prefixes of names such as "Meter3" or "COM1".
    /// </summary>
    public static class StringDigitsExtension
    {
        /// <summary>
        /// The text after the first occurrence of value, empty when value is not there.
        /// </summary>
        public static string Right(this string source, string value)
        {
            int index = source.IndexOf(value);
            return index < 0 ? string.Empty : source.Substring(index + value.Length);
        }

        public static string EndDigits(this string source)
        {
            return Regex.Match(source, @"\d*$").Value;
        }

        public static string TrimEndDigits(this string source)
        {
            return Regex.Replace(source, @"\d+$", string.Empty);
        }

        /// <summary>
        /// Drops leading digits and the spaces after them: "42 Overload" gives "Overload".
        /// </summary>
        public static string TrimStartDigits(this string source)
        {
            return Regex.Replace(source, @"^\d+\s*", string.Empty);
        }
    }
}
