using System;
using System.Runtime.Serialization;
using System.Linq;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CULongArray
    /// </summary>
    [DataContract]
    public class CULongArray : CArray<UInt64>
    {
        /// <summary>
        /// value accessor.
        /// </summary>
        public override string Value
        {
            // Elements are joined by single spaces, so {4, 56} gives "4 56". An empty array gives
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
            // An array of 64-bit counters has no unit.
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
