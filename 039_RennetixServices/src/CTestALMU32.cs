/*
 * Wraps an unsigned 32-bit source value, 0 to 4294967295, for data-contract transfer, with no
 * unit. Value prints it with the invariant culture and ToFormattedString applies the caller's
 * numeric format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestALMU32 : CValue, ITestALMU32
    {
        public CTestALMU32()
        { }

        public CTestALMU32(UInt32 SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }

        UInt32 m_sourceValue;
        [DataMember]
        public UInt32 SourceValue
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
        /// For example 4294967295 with "X" gives "FFFFFFFF", and 42 with "D6" gives "000042".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_sourceValue.ToString(format, provider);
        }
    }
}
