using System;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Class used to represent a single Counter 
    /// </summary>
    public class CCounter : CValue, ICounter
    {
        /// <summary>
        /// Not a data member, so it is not carried by DataContract serialization.
        /// </summary>
        public int CounterValue { get; set; }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get { return CounterValue.ToString(); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Formats the integer with the given format, so "D5" turns 42 into "00042".
            return CounterValue.ToString(format, provider);
        }
        #endregion
    }
}
