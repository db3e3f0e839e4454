namespace Rennetix.Services
{
    using Rennetix.Services.Ident;
    using Ixvetia.Validation;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    /// <summary>
    /// Content section of RAS device type
    /// </summary>
    [DataContract]
    public class CRASDeviceType : CValue, IRASDeviceType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CRASDeviceType"/> class.
        /// </summary>
        public CRASDeviceType():base()
        {
            // Starts empty so that Value and ToFormattedString return an empty string instead of
            // null on a new instance.
            RASDeviceType = string.Empty;
        }

        /// <summary>
        /// Gets or sets RAS device type
        /// </summary>
        [DataMember]
        public string RASDeviceType { get; set; }

        /// <summary>
        /// Gets value
        /// </summary>
        public override string Value
        {
            // The device type string is itself the value and is returned unchanged.
            get { return RASDeviceType; }
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns the formatted string.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>
        /// The formatted item.
        /// </returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are ignored; the raw device type string is returned.
            return RASDeviceType;
        }
    }
}
