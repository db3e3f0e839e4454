/*
 * An integer count wrapped as a CValue, stored in m_TotalValueCount and exposed as
 * TotalInputCount.
 */
using System;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CTotalValueCount : CValue, ITotalValueCount
    {
        int m_TotalValueCount;

        public override string Value
        {
            get
            {
                // Formats with the current culture. ToFormattedString uses the caller's format and
                // provider instead, and DefaultUnit is a single space.
                return TotalInputCount.ToString();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return TotalInputCount.ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get
            {
                return " ";
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int TotalInputCount
        {
            get { return m_TotalValueCount; }
            set { m_TotalValueCount = value; }
        }

    }
}
