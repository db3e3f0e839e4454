/*
 * Holds a voltage unbalance number as a data-contract value. Percent scales it by 100, while the
 * text output and equality both round it to four decimal places first.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CVoltageUnbalance : CValue, IVoltageUnbalance
    {
        [DataMemberAttribute()]
        public Double VoltageUnbalanceValue
        {
            get
            {
                return m_VoltageUnbalanceValue;
            }
            set
            {
                if (this.m_VoltageUnbalanceValue != value)
                {
                    this.m_VoltageUnbalanceValue = value;
                }
            }
        }

        [XmlIgnoreAttribute()]
        public Double Percent
        {
            get
            {
                // A stored 0.0123 gives a Percent of 1.23.
                return this.VoltageUnbalanceValue * 100;
            }
        }

        private Double m_VoltageUnbalanceValue;

        public CVoltageUnbalance()
        {
        }

        public CVoltageUnbalance(Double voltageUnbalance)
        {
            this.m_VoltageUnbalanceValue = voltageUnbalance;
        }

        [XmlIgnoreAttribute()]
        public override string DefaultUnit
        {
            get { return ""; }
        }

        [XmlIgnoreAttribute()]
        public override String Value
        {
            // Rounding to four places with the invariant culture means 0.012345 prints as
            // "0.0123".
            get { return Math.Round(this.VoltageUnbalanceValue, 4).ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(string format, IFormatProvider provider)
        {
            return Math.Round(this.VoltageUnbalanceValue, 4).ToString(format, provider);
        }

        /// <summary>
        /// Check if two objects are the same
        /// </summary>
        /// <param name="obj">The other object to compare with this one</param>
        /// <returns>Returns true if the objects have the same value</returns>
        public override bool Equals(object obj)
        {
            // Two instances are equal when their values match after rounding to four places, so
            // 0.01231 and 0.01234 both give 0.0123 and compare equal. A null or any other type
            // gives false.
            bool b = false;
            var ob = obj as CVoltageUnbalance;
            Func<CVoltageUnbalance, double> format = (f => Math.Round(f.VoltageUnbalanceValue, 4));
            if (ob != null)
            {
                if (format(ob) == format(this))
                {
                    b = true;
                }
            }
            return b;
        }
    }
}
