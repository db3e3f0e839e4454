/*
 * Wraps a bool as a CObject whose Value is "1" for true and "0" for false, with no unit;
 * ToFormattedString ignores the format argument and returns the same text.
 */
namespace Rennetix.Services
{
    public class CBool : CGenericObject<bool>
    {
        public override string Value
        {
            get
            {
                return this.TypedValue == true ? "1" : "0";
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
