/*
 * Holds a double in the va member, reported with unit "VA", for data-contract transfer, and
 * derives kva by dividing by 1000. Text input is parsed with the invariant culture, so "1500.5"
 * gives va 1500.5 and kva 1.5005.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CS : CValue, IS
    {
        public CS()
        { }

        /// <summary>
        /// Null text gives 0, and text that is not a number throws FormatException.
        /// </summary>
        public CS(string va)
        {
            this.m_va = Convert.ToDouble(va, CultureInfo.InvariantCulture);
        }

        public CS(double va)
        {
            this.m_va = va;
        }

        protected Double m_va;
        [DataMember]
        public double va
        {
            get { return m_va; }
            set { m_va = value; }
        }

        public double kva
        {
            get { return va / 1000.0; }
        }

        public override string DefaultUnit
        {
            get { return "VA"; }
        }

        public override string Value
        {
            get { return va.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return va.ToString(format,provider);
        }
    }
}
