/*
 * Holds a temperature in degrees Celsius, reported with unit "°C", plus an out-of-range flag, for
 * data-contract transfer. It can be built from a double, a double with the flag, or
 * invariant-culture text. Value prints the degrees with the invariant culture and
 * ToFormattedString with the caller's format and provider; the flag appears in neither.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;


namespace Rennetix.Services
{
    [DataContract]
    public class CTemprature : CValue, ITemprature
    {
        public CTemprature()
        { }

        public CTemprature(string temp)
        {
            // Parsing uses the invariant culture; null gives 0, and text that is not a number
            // throws.
            this.m_DegreeCentiGrade = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
        }

        public CTemprature(double temp)
        {
            this.m_DegreeCentiGrade = temp;
        }

        /// <summary>
        /// Sets the flag through its property; the other constructors leave it false.
        /// </summary>
        public CTemprature(double temp, bool isOutOfRange)
        {
            this.m_DegreeCentiGrade = temp;
            IsOutOfRange = isOutOfRange;
           
        }

        double m_DegreeCentiGrade;
        [DataMember]
        public double DegreeCentiGrade
        {
            get { return m_DegreeCentiGrade; }
            set { m_DegreeCentiGrade = value; }
        }

        bool m_IsOutOfRange;
        [DataMember]
        public bool IsOutOfRange
        {
            get { return m_IsOutOfRange; }
            set { m_IsOutOfRange = value; }
        }

        public override string Value
        {
            get
            {
                return DegreeCentiGrade.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // For example 21.456 with "F1" gives "21.5".
            return DegreeCentiGrade.ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get
            {
                return "°C";
            }
        }
    }
}
