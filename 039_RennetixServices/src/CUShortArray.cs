using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CUShortArray
    /// </summary>
    [DataContract]
    public class CUShortArray : CArray<UInt16>
    {
        /// <summary>
        /// value accessor.
        /// </summary>
        public override string Value
        {
            // Elements are joined by single spaces, so {7, 8} gives "7 8". An empty array yields
            // "".
            get
            {
                string[] valueString = new string[TypedValue.Length];

                for (int i = 0; i < TypedValue.Length; i++)
                {
                    valueString[i] = TypedValue[i].ToString(CultureInfo.InvariantCulture);
                }

                return String.Join<string>(" ", valueString);
            }
        }
        /// <summary>
        /// Get the default unit.
        /// </summary>
        public override string DefaultUnit
        {
            // An array of 16-bit values has no unit.
            get { return ""; }
        }

        /// <summary>
        /// Get formatted string of object.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format argument is ignored and the joined Value string is returned.
            return Value.ToString(provider);
        }
    }
}
