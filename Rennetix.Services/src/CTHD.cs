/*
 * Distortion percentage value held as a double, with equality defined on the percentage rounded to
 * two decimals rather than on the exact value.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTHD : CValue
                     , ITHD
    {
        #region constructors

        public CTHD()
        {
        }

        /// <summary>
        /// Invariant-culture parse; null text gives 0.
        /// </summary>
        public CTHD(string percent)
        {
            m_percent = System.Convert.ToDouble(percent, CultureInfo.InvariantCulture);
        }

        public CTHD(double percent)
        {
            m_percent = percent;
        }
        #endregion

        #region properties

        private double m_percent;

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
            // Invariant culture, so 4.25 prints as "4.25" whatever the current culture.
            get { return Percent.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Percent.ToString(format, provider);
        }
        #endregion

		# region Object

        public override bool Equals(object obj)
        {
            bool bEqual = false;
            CTHD cthd = obj as CTHD;

            // Rounding both sides to two decimals makes 3.141 and 3.139 equal (3.14 each), while
            // 3.14 and 3.15 stay distinct.
            Func<CTHD, double> Round = f => Math.Round(f.Percent, 2);

            // A null argument or another type leaves the result false.
            if (cthd != null)
            {
                bEqual = (Round(cthd) == Round(this));
            }

            return bEqual;
        }
        #endregion
    }
}
