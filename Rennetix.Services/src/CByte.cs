/*
 * Wraps a byte. Its Value is invariant-culture decimal text, such as "200", and its unit is empty.
 * ToFormattedString instead passes format and provider to Byte.ToString, so format "X2" turns 200
 * into "C8".
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CByte : CGenericObject<byte>
    {
        public override string Value
        {
            get
            {
                return this.TypedValue.ToString(CultureInfo.InvariantCulture);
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
            return this.TypedValue.ToString(format, provider);
        }
    }
}
