/*
 * Frequency value in hertz, carried by data contract through Hz only, while CentiHz, DefaultUnit
 * and Value are marked XmlIgnore. Equality compares frequencies rounded to one decimal place
 * rather than exactly.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CFreq : CValue
                       , IFreq
    {
        #region constructors

        public CFreq()
        {
        }

        /// <summary>
        /// Parsed with the invariant culture, so the decimal separator is a point whatever the thread culture.
        /// </summary>
        public CFreq(string hz)
        {
            m_Hz = System.Convert.ToDouble(hz, CultureInfo.InvariantCulture);
        }

        public CFreq(double hz)
        {
            m_Hz = hz;
        }

        #endregion

        #region properties

        private double m_Hz;

        [DataMember]
        public double Hz
        {
            get { return m_Hz; }
            set { m_Hz = value; }
        }

        [XmlIgnore]
        public double CentiHz
        {
            // Derived on read, so 50.0 Hz gives 5000 and 49.95 gives about 4995 within double
            // precision.
            get { return m_Hz * 100; }
        }

        [XmlIgnore]
        public override string DefaultUnit
        {
            get
            {
                return "Hz";
            }
        }

        [XmlIgnore]
        public override string Value
        {
            get { return Hz.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Hz.ToString(format, provider);
        }

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            bool bEqual = false;
            CFreq cfreq = obj as CFreq;

            // Rounding to one decimal makes 49.96 and 50.04 equal (both 50.0), while 50.04 and
            // 50.06 differ (50.0 against 50.1).
            Func<CFreq, double> Round = f => Math.Round(f.Hz, 1);

            // A null argument or any type other than CFreq leaves the result false.
            if (cfreq != null)
            {
                bEqual = (Round(cfreq) == Round(this));
            }

            return bEqual;
        }

        #endregion
    }
}
