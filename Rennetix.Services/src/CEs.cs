/*
 * Apparent energy value stored as whole VAh, reported in VAh by Value and ToFormattedString and as
 * kVAh through a derived property.
 */
using System;
using Ixvetia.Validation;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEs : CValue
                     , IEs
    {
        #region member variables

        private UInt64 m_vah;
        private UInt64 m_maxVAhValue = 0;
        #endregion

        #region constructors

        public CEs()
        {
        }

        public CEs(string vah)
        {
            // Unlike the kWh and kvarh text constructors of the other energy values, the text is
            // read as VAh with no scaling: "2500" stores 2500 VAh, so kVAh gives 2.5.
            m_vah = Convert.ToUInt64(vah);
        }

        public CEs(UInt64 vah)
        {
            m_vah = vah;
        }

        #endregion

        #region properties

        [DataMember]
        public UInt64 MaxVAhValue
        {
            get { return m_maxVAhValue; }
            set { m_maxVAhValue = value; }
        }

        [DataMember]
        public UInt64 VAh
        {
            get { return m_vah; }
            set { m_vah = value; }
        }

        public double kVAh
        {
            get { return (double)m_vah / 1000.0; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "VAh";
            }
        }

        public override string Value
        {
            get { return VAh.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return VAh.ToString(format, provider);
        }

        #endregion
    }
}
