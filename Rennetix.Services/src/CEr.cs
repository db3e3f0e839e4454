/*
 * Reactive energy value stored as whole varh, with kvarh derived on read by dividing by 1000. Text
 * input is whole kvarh scaled up by 1000, while numeric input is taken as varh.
 */
using System;
using Ixvetia.Validation;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEr : CValue
                     , IEr
    {

        #region member variables

        private UInt64 m_varh;
        private UInt64 m_maxVarhValue = 0;
        #endregion

        #region constructors

        public CEr()
        {
        }

        public CEr(string kvarh)
        {
            // Current-culture integer parse: "7" stores 7000 varh, null stores 0, and "7.5" throws
            // a FormatException.
            m_varh = Convert.ToUInt64(kvarh) * 1000;
        }

        public CEr(UInt64 varh)
        {
            m_varh = varh;
        }

        #endregion

        #region properties

        [DataMember]
        public UInt64 MaxVarhValue
        {
            get { return m_maxVarhValue; }
            set { m_maxVarhValue = value; }
        }

        [DataMember]
        public UInt64 Varh
        {
            get { return m_varh; }
            set { m_varh = value; }
        }

        public double kVarh
        {
            // The cast to double before dividing keeps the fraction, so 7500 varh reads as 7.5
            // kvarh, not 7.
            get { return (double)m_varh / 1000.0; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "Varh";
            }
        }

        public override string Value
        {
            get { return Varh.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Varh.ToString(format, provider);
        }

        #endregion
    }
}
