namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Short Metrology Value Object Class
    /// </summary>
    [DataContract]
    public class CShort : CGenericObject<Int16>
    {
        /// <summary>
        /// Gets the Value Serialization as string.
        /// </summary>
        public override string Value
        {
            // Uses the invariant culture so the serialized text does not depend on the thread
            // culture. For example, -5 gives "-5".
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
        /// A string representation of this short value.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Display text uses the caller's format and provider, so it can differ from the
            // serialized Value.
            return this.TypedValue.ToString(format, provider);
        }
    }
}
