/*
 * Renders an array of BitArray values as one unbroken run of "0" and "1" characters, with an empty
 * unit. Each BitArray is written from its highest index down to index 0, and the pieces are
 * concatenated with no separator, so arrays of 4 and 8 bits yield a 12-character string. An empty
 * outer array yields an empty string. ToFormattedString ignores the format and returns that text.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CBitArray : CArray<BitArray>
    {
        public override string Value
        {
            get
            {
                string strResult = string.Empty;
                BitArray bitArray;
                int arrayLength;
                for (int i = 0; i < this.TypedValue.Length; i++)
                {
                     bitArray = this.TypedValue[i];
                     arrayLength = bitArray.Length;
                    // note: use length-1-j i.o. j to have a proper ordered string according to biut position
                     string[] bitArrayStringRepr = new string[bitArray.Length];
                     for (int j = 0; j < arrayLength; j++)
                     {
                         // Example: for a BitArray of length 3 with only index 0 set, j=0 reads
                         // index 2 and j=2 reads index 0, giving "001".
                         bitArrayStringRepr[j] = bitArray[(arrayLength-1-j)]?"1":"0";
                     }
                     strResult += string.Join("", bitArrayStringRepr);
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
