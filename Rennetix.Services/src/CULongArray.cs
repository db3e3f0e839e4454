namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Unsigned Long Array Metrology Value Object Class
    /// </summary>
    [DataContract]
    public class CULongArray : CArray<UInt64>
    {
        /// <summary>
        /// Gets the Value Serialization as string.
        /// </summary>
        public override string Value
        {
            get
            {
                // One invariant-culture string per element, joined by single spaces. For example,
                // {0, 18446744073709551615} gives "0 18446744073709551615", and an empty array
                // gives "".
                string[] convertedValues = new string[this.TypedValue.Length];
                for (int i = 0; i < this.TypedValue.Length; i++)
                {
                    // Hack: Always use dot (.) as decimal separator for serialization purpose (ToString() uses local culture!)
                    convertedValues[i] = this.TypedValue[i].ToString(CultureInfo.InvariantCulture); 
                }

                return string.Join(" ", convertedValues);
            }
        }

        /// <summary>
        /// Gets the default measuring unit.
        /// </summary>
        public override string DefaultUnit => string.Empty;

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format">The format of the returned string.</param>
        /// <param name="provider">The culture-dependent settings when converting this instance to a string.</param>
        /// <returns>
        /// A string representation of this value.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format argument is ignored. The space-separated Value text is returned as is.
            return this.Value.ToString(provider);
        }
    }
}
