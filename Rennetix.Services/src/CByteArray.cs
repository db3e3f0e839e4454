/*
 * Wraps a byte array as hex text with an empty unit; ToFormattedString ignores the format and
 * returns that same text.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CByteArray : CArray<byte>
    {
        public override string Value
        {
            get
            {
                string strResult = string.Empty;
                // Each byte becomes "0x" plus two uppercase hex digits and a space, so {10, 255}
                // gives "0x0A 0xFF " with the final space kept.
                this.TypedValue.ToList<byte>().ForEach(x => strResult += string.Format( "0x{0} ",x.ToString("X2")));
                return strResult;
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value.ToString(provider);
        }
    }
}
