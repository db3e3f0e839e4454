/*
 * Wraps a double. Its Value uses the invariant culture, so 1.5 reads "1.5" whatever the local
 * settings, and its unit is empty. ToFormattedString passes format and provider through, so "F2"
 * with the invariant culture gives "1.50".
 */
using System.Globalization;

namespace Rennetix.Services
{
    public class CDouble : CGenericObject<double>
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
