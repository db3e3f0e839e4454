/*
 * Pairs a register address with the words to write there. The single-value constructor wraps one
 * word into a one-element array.
 */
using System;

namespace Rennetix.DirisDevice
{
    public class WriteParameter
    {
        /// <summary>
        /// The array is stored by reference, so later changes to the caller's array show through
        /// Values.
        /// </summary>
        public WriteParameter(UInt16 address, UInt16[] values)
        {
            this.Address = address;
            this.Values = values;
        }

        public WriteParameter(UInt16 address, UInt16 value)
        {
            this.Address = address;
            this.Values = new UInt16[]{value};
        }

        public UInt16 Address { get; set; }
        public UInt16[] Values { get; set; }
    }
}
