using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using Rennetix.ProtocolModBus;

namespace Rennetix.ZallanexDevices
{
    /// <summary>
    /// Service value readed for Sepam
    /// </summary>
    public abstract class ServiceValueSEPAM : DeviceValue
    {
        /// <summary>
        /// Nibble masks from the lowest digit (MASK0) to the highest (MASK3) of one BCD register.
        /// </summary>
        private const ushort MASK0 = 0x000F;
        private const ushort MASK1 = 0x00F0;
        private const ushort MASK2 = 0x0F00;
        private const ushort MASK3 = 0xF000;

        /// <summary>
        /// Decoding of array of BCD value into a decoded decimal value
        /// </summary>
        /// <param name="myBCDValue">The BCD value</param>
        /// <returns></returns>
        protected ulong DecodingBCDToDecimal(IEnumerable<ushort> myBCDValue)
        {
            // An empty input leaves this at zero and is returned as 0.
            ulong retVal = 0;
            ulong decimalValue;

            // Coefficient to read the BCD value from the byte array
            ulong[] coeffArray = new ulong[myBCDValue.Count()];

            // Any failure, such as the power of ten overflowing, is wrapped with the method name
            // and the original exception kept.
            try
            {
                // The count is checked before indexing, so an empty sequence skips decoding.
                if (myBCDValue.Count() > 0)
                {
                    // Update of the array of bcd value
                    ushort[] bcdArrayValue = myBCDValue.ToArray();

                    // Update of the coefficient array
                    for (ushort i = 0; i < coeffArray.Count(); i++)
                    {
                        // Register i carries the weight 10000^i, so register 0 is the least
                        // significant. Example: {0x5678, 0x1234} gives 5678 + 1234*10000 =
                        // 12345678.
                        coeffArray[i] = (ulong)Math.Pow(10000, i);
                    }

                    // The order of the loop does not change the sum; each register adds its own
                    // weighted four digits.
                    for (int i = bcdArrayValue.Length - 1; i >= 0; i--)
                    {
                        // Test the value of nible
                        decimalValue = (ulong)((bcdArrayValue[i] & MASK3) >> 12) * (ulong)1000;
                        // Nibbles above 9 are not rejected: 0x000A decodes as 10 and spills into
                        // the next decimal place.
                        decimalValue += (ulong)((bcdArrayValue[i] & MASK2) >> 8) * (ulong)100;
                        decimalValue += (ulong)((bcdArrayValue[i] & MASK1) >> 4) * (ulong)10;
                        decimalValue += (ulong)((bcdArrayValue[i] & MASK0) >> 0) * (ulong)1;

                        // Test the value of the table byte
                        retVal += decimalValue * coeffArray[i];
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Error in ServiceValueSEPAM.DecodingBCDToDecimal(...) method", ex);
            }
            // Gives 0 for empty input, otherwise the weighted decimal sum.
            return retVal;
        }
    }
}
