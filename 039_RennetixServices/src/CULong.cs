using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CULong
    /// </summary>
    [DataContract]
    public class CULong : CGenericObject<ulong>
    {
        /// <summary>
        /// value accessor.
        /// </summary>
        public override string Value
        {
            // Uses the invariant culture so the text form does not vary with the client's locale.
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
            // Unlike Value, this honours the caller's format and provider.
            return TypedValue.ToString(format, provider);
        }
    }
}
