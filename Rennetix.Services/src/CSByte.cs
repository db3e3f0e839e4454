/*
 * Wraps a signed byte. Its Value is invariant-culture decimal text, such as "-1", and its unit is
 * empty. ToFormattedString passes format and provider to SByte.ToString, so format "X2" turns -1
 * into "FF".
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSByte : CGenericObject<sbyte>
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
