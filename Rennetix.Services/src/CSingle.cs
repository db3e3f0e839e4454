namespace Rennetix.Services
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Single Metrology Value Object Class
    /// </summary>
    public class CSingle : CGenericObject<float>
    {
        /// <summary>
        /// Gets the Value Serialization as string.
        /// </summary>
        public override string Value
        {
            // Invariant culture keeps the dot as decimal separator, so 1.5f gives "1.5" under any
            // thread culture.
            get { return this.TypedValue.ToString(CultureInfo.InvariantCulture); }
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
        /// A string representation of this single value.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Display text follows the caller's format and provider, so a comma culture can show
            // "1,5".
            return this.TypedValue.ToString(format, provider);
        }
    }
}
