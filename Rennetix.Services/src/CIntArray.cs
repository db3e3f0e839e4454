/*
 * Wraps an int array whose Value is each number in invariant-culture text, joined by single
 * spaces, with an empty unit; ToFormattedString ignores the format and returns that text.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CIntArray : CArray<int>
    {
        public override string Value
        {
            get
            {
                string[] strResult = new string[this.TypedValue.Length];
                for (int i = 0; i < this.TypedValue.Length; i++)
                {
                   strResult[i] = this.TypedValue[i].ToString(CultureInfo.InvariantCulture);
                }
                // Join places separators only between items, so {1, -2, 30} gives "1 -2 30" with
                // no trailing space, and an empty array gives an empty string.
                return string.Join(" ", strResult); 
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
