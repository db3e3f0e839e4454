using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CUShort
    /// </summary>
    [DataContract]
    public class CUShort : CGenericObject<UInt16>
    {
        /// <summary>
        /// value accessor.
        /// </summary>
        public override string Value
        {
            // The invariant culture keeps the text form independent of the locale.
            get { return TypedValue.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Get the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// Get formatted string of object.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Honours the caller's format and provider, unlike Value.
            return TypedValue.ToString(format, provider);
        }
    }
}
