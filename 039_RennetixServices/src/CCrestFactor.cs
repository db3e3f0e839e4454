using System;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CCrestFactor : CValue, ICrestFactor 
    {
        /// <summary>
        /// Gets or Sets the crest factor
        /// </summary>
        [DataMember]
        public double CrestFactor{ get; set; }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Invariant culture always writes a dot, so 1.414 gives "1.414".
            get { return CrestFactor.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Follows the caller's format and culture, so "F2" gives "1.41" for 1.414.
            return CrestFactor.ToString(format, provider);
        }
        #endregion
    }
}
