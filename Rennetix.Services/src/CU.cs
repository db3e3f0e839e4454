using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Represents Voltage with value in Volts
    /// </summary>
    [DataContract]
    public class CU : CValue, IVoltage
    {
        #region IVoltage Members
        /// <summary>
        /// for private use
        /// </summary>
        protected double m_milliVolts = 0;

        /// <summary>
        /// Give a CU instance
        /// </summary>
        public CU() { }

        /// <summary>
        /// CU initialization with level defined in V
        /// </summary>
        /// <param name="V"></param>
        public CU(System.String V)
        {
            // This string constructor takes volts and stores millivolts, so "230" becomes 230000
            // mV. The number is parsed with the invariant culture.
            m_milliVolts = System.Convert.ToDouble(V, CultureInfo.InvariantCulture) * 1000.0;
        }

        /// <summary>
        /// CU initialization with level defined in mV
        /// </summary>
        /// <param name="mV"></param>
        public CU(double mV)
        {
            // The double constructor takes millivolts, not volts as the string one does; 230.0
            // here means 0.23 V.
            m_milliVolts = mV;
        }

        #region IU Members

        /// <summary>
        /// Return the default unit wich is V
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return "V"; }
        }

        /// <summary>
        /// Returns the value
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get { return Volts.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Volts.ToString(format,provider);
        }

        /// <summary>
        /// Get voltage in cV
        /// <remarks>Compatibility with existing code</remarks>
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double CentiVolts
        {
            // 230000 mV gives 23000 cV.
            get { return MilliVolts / 10.0; }
        }
        
        /// <summary>
        /// Get or set voltage in mV
        /// </summary>
        [DataMember]
        public double MilliVolts
        {
            // Millivolts are the only stored and serialized form; Volts and CentiVolts are derived
            // from it.
            get
            { return m_milliVolts; }
            set
            { m_milliVolts = value;}
        }

        /// <summary>
        /// Get voltage in V
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public double Volts
        {
            get
            {
                // 230000 mV reads as 230 V.
                return MilliVolts / 1000.0;
            }
        }

        #endregion

        /// <summary>
        /// Exact double comparison of millivolts, so values differing only by rounding are not
        /// equal. GetHashCode is not overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool res = false;
            CU x = obj as CU;
            if (x != null)
            {
                // Any CU subclass, such as CUMinMax, compares equal on voltage alone; its date is
                // not compared.
                res = x.MilliVolts == MilliVolts;
            }
            return res;
        }
        #endregion
    }
}
