/*
 * Wraps a bool array as a string of "1" and "0" characters in index order, with an empty unit;
 * ToFormattedString ignores the format and returns that text.
 */
using System;
using System.Linq;

namespace Rennetix.Services
{
    public class CBoolArray : CArray<bool>
    {
        public override string Value
        {
            get
            {
                string strResult = string.Empty;
                // Example: {true, false, true} gives "101". TypedValue must hold at least one
                // element, because an empty array falls to the else branch, where index 0 throws.
                if (this.TypedValue.Length > 1)
                {
                    this.TypedValue.ToList<bool>().ForEach(x => strResult += (x == true ? "1" : "0"));
                }
                else
                {
                    strResult = (this.TypedValue[0] == true ? "1" : "0");
                }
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
