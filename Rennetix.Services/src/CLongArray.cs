/*
 * Wraps a long array whose Value is each number in invariant-culture text, joined by single
 * spaces, with an empty unit; ToFormattedString ignores the format and returns that text.
 */
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CLongArray : CArray<long>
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
                // Separators go only between items, so {5000000000, -7} gives "5000000000 -7" with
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
