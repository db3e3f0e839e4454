/*
 * Wraps an unsigned 16-bit source value, 0 to 65535, for data-contract transfer, with no unit.
 * Value prints it with the invariant culture, and ToFormattedString applies the caller's numeric
 * format and provider.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;
namespace Rennetix.Services
{
    [DataContract]
    public class CTestALMU16 : CValue, ITestALMU16
    {
        public CTestALMU16()
        { }

        public CTestALMU16(UInt16 srcVal)
        {
            this.m_sourceValue = srcVal;
        }

        UInt16 m_sourceValue;
        [DataMember]
        public UInt16 SourceValue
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
        /// For example 255 with "X4" gives "00FF", and 65535 with "D" gives "65535".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_sourceValue.ToString(format, provider);
        }
    }
}
