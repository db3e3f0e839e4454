/*
 * Wraps a signed 16-bit source value for data-contract transfer, with no unit. Value prints it
 * with the invariant culture, and ToFormattedString passes the caller's numeric format and
 * provider to Int16.ToString.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTestALMS16 : CValue, ITestALMS16
    {
        public CTestALMS16()
        { }

        public CTestALMS16(Int16 SrcVal)
        {
            this.m_sourceValue = SrcVal;
        }
        short m_sourceValue;
        [DataMember]
        public short SourceValue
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
        /// Hex formats show the two's-complement bits, e.g. -1 with "X4" gives "FFFF".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_sourceValue.ToString(format, provider);
        }

    }
}
