/*
 * Power-factor value held as a double and exposed as CosPhi, with an empty unit string.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CpF : CValue
                          , IpF
    {
        #region constructors

        public CpF() 
        { 
        }

        /// <summary>
        /// Invariant-culture parse; null text gives 0.
        /// </summary>
        public CpF(string cosphi)
        {
            m_cosPhi = System.Convert.ToDouble(cosphi, CultureInfo.InvariantCulture);
        }

        public CpF(double cosphi)
        {
            m_cosPhi = cosphi;
        }
        #endregion

        #region properties

        /// <summary>
        /// Protected so derived types can write it directly. Neither this field nor the CosPhi
        /// setter checks a range, so 1.2 or -0.8 are kept as given.
        /// </summary>
        protected double m_cosPhi;

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        public override string Value
        {
            // Invariant culture, so 0.95 prints as "0.95" under any thread culture.
            get { return CosPhi.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return CosPhi.ToString(format, provider);
        }
        #endregion

        [DataMember]
        public double CosPhi
        {
            get { return m_cosPhi; }
            set { m_cosPhi = value; }
        }
    }
}
