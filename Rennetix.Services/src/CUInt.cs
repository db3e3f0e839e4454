namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Unsigned Integer Metrology Value Object Class
    /// </summary>
    [DataContract]
    public class CUInt : CGenericObject<UInt32>
    {
        /// <summary>
        /// Gets the Value Serialization as string.
        /// </summary>
        public override string Value
        {
            // Invariant text keeps serialized output independent of the thread culture. For
            // example, 4000000000 gives "4000000000".
            get { return (TypedValue).ToString(CultureInfo.InvariantCulture); }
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
        /// A string representation of this unsigned integer value.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Display text uses the caller's format and provider, unlike Value.
            return this.TypedValue.ToString(format, provider);
        }
    }
}
