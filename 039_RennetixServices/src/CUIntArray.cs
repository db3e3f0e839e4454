using System;
using System.Runtime.Serialization;
using System.Linq;
using System.Globalization;


namespace Rennetix.Services
{
    /// <summary>
    /// A DataContract Implementation of CUIntArray
    /// </summary>
    [DataContract]
    public class CUIntArray : CArray<UInt32>
    {
        /// <summary>
        /// Value accessor.
        /// </summary>
        public override string Value
        {
            // Elements are written with the invariant culture and joined by single spaces, so {1,
            // 23} gives "1 23". An empty array gives an empty string.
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
        /// Get the default unit for the UIntArray.
        /// </summary>
        public override string DefaultUnit
        {
            // An array of unsigned integers has no unit.
            get { return ""; }
        }

        /// <summary>
        /// Get formatted string of object.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format argument is ignored. The output is always the joined Value string.
            return Value.ToString(provider);
        }
    }
}
