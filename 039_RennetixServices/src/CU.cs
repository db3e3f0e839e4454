/*
 * Holds a voltage in millivolts for data-contract transfer and derives Volts and CentiVolts from
 * it. Text input is in volts and scaled by 1000, while the double constructor takes millivolts.
 * Value and ToFormattedString print volts, with unit "V", and equality compares the millivolt
 * values exactly.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Globalization;
namespace Rennetix.Services
{
    [DataContract]
    public class CU : CValue, IVoltage
    {
        public CU()
        { }

        public CU(string V)
        {
            // The text is in volts, e.g. "230" stores 230000 mV; parsing uses the invariant culture.
            this.m_milliVolts = Convert.ToDouble(V, CultureInfo.InvariantCulture) * 1000;
        }

        public CU(double mV)
        {
            this.m_milliVolts = mV;
        }

        protected double m_milliVolts;
        [DataMember]
        public double MilliVolts
        {
            get { return m_milliVolts; }
            set { m_milliVolts = value; }
        }

        /// <summary>
        /// XmlIgnore affects only XmlSerializer; the data contract already carries just MilliVolts.
        /// </summary>
        [XmlIgnore]
        public double Volts
        {
            get { return MilliVolts / 1000.0; }
        }

        /// <summary>
        /// Divides millivolts by 10, e.g. 230000 mV gives 23000.
        /// </summary>
        [XmlIgnore]
        public double CentiVolts
        {
            get { return MilliVolts / 10.0; }
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            get { return "V"; }
        }

        [XmlIgnore]
        public override string Value
        {
            get { return Volts.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Volts.ToString(format,provider);
        }

        /// <summary>
        /// Any CU, including a CUMinMax, with the same millivolts is equal; its date is not
        /// compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            CU otherCS = obj as CU;

            if (otherCS != null)
            {
                result = (otherCS.MilliVolts == this.MilliVolts);
            }
            return result;
        }
    }
}
