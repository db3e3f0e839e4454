/*
 * Wraps a signed 32-bit source value for data-contract transfer, with no unit. Value prints it
 * with the invariant culture and ToFormattedString applies the caller's numeric format and
 * provider.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;
namespace Rennetix.Services
{
    [DataContract]
    public class CTestALMS32 : CValue, ITestALMS32
    {
        public CTestALMS32()
        { }
        public CTestALMS32(Int32 SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }
        int m_sourceValue;
        [DataMember]
        public int SourceValue
        {
            get { return m_sourceValue; }
            set { m_sourceValue = value; }
        }
        public override string Value
        {
            get
            {
                return m_sourceValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// For example -1 with "X" gives "FFFFFFFF", and 1234567 with "N0" under the invariant
        /// culture gives "1,234,567".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_sourceValue.ToString(format, provider);
        }


    }
}
