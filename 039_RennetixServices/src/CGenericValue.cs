/*
 * Wraps a CObject so it can be used wherever a CValue is expected, sending Value and
 * ToFormattedString on to the wrapped object.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CGenericValue : CValue
    {
        [DataMember]
        public CObject CObjectValue { get; set; }

        public override string Value
        {
            get
            {
                // Writes the wrapped Value through a composite "{0}" with the invariant culture. A
                // null CObjectValue throws NullReferenceException here and in ToFormattedString.
                return string.Format(CultureInfo.InvariantCulture, "{0}", CObjectValue.Value);
            }
        }
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Passes format and provider through unchanged, so the wrapped object alone decides
            // the formatted text.
            return CObjectValue.ToFormattedString(format, provider);
        }
    }
}
