namespace Rennetix.Services
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Count Object Class
    /// </summary>
    [DataContract]
    public class CCount : CValue, ICount
    {
        /// <summary>
        /// The count.
        /// </summary>
        protected int count;

        /// <summary>
        /// Gets or sets count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        [DataMember]
        public int Count
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
            }
        }

        /// <summary>
        /// Gets the Value Serialization of Count as string.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [XmlIgnore]
        public override string Value
        {
            get
            {
                // Invariant text keeps the serialized count the same on every machine. For
                // example, -12 gives "-12".
                return (this.Count).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default measuring unit.
        /// </summary>
        [XmlIgnore]
        public override string DefaultUnit
        {
             get { return string.Empty; }            
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="format">The format of the returned string.</param>
        /// <param name="provider">The culture-dependent settings when converting this instance to a string.</param>
        /// <returns>
        /// A string representation of Count.
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Display text follows the caller's format and provider, unlike Value.
            return (this.Count).ToString(format, provider);
        }
    }
}
