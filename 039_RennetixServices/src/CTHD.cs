/*
 * Holds a double percentage for data-contract transfer, with unit "%", built from a double or from
 * invariant-culture text. Value prints it with the invariant culture and ToFormattedString with
 * the caller's format and provider. Equality compares Percent exactly, so any CTHD or subclass
 * instance with the same number is equal.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTHD : CValue, ITHD
    {
        public CTHD()
        { }

        public CTHD(string percent)
        {
            // Parsing uses the invariant culture; null gives 0.
            this.m_percent = Convert.ToDouble(percent, CultureInfo.InvariantCulture);
        }

        public CTHD(double percent)
        {
            this.m_percent = percent;
        }

        Double m_percent;
        [DataMember]
        public double Percent
        {
            get { return m_percent; }
            set { m_percent = value; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "%";
            }
        }

        public override string Value
        {
            get
            {
                return Percent.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Percent.ToString(format,provider);
        }

        /// <summary>
        /// Uses exact double comparison, so 2.5 equals 2.5 but a value differing only in the last
        /// bit does not; a CTHDMinMax's DateTimeValue takes no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            CTHD otherCTHD = obj as CTHD;

            if (otherCTHD != null)
            {
                result = (otherCTHD.Percent == this.Percent);
            }
            return result;
        }
    }
}
