/*
 * Active energy value held as a whole number of watt-hours, with a kilowatt-hour view derived on
 * read. Text input is taken as whole kilowatt-hours and scaled up, while numeric input is already
 * in Wh. Value and ToFormattedString both print the Wh figure.
 */
using System;
using Ixvetia.Validation;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEa : CValue
                     , IEa
    {

        #region member variables

        private UInt64 m_wh;

        [DataMember]
        public UInt64 MaxWhValue
        {
            get { return m_maxWhValue; }
            set { m_maxWhValue = value; }
        }
        private UInt64 m_maxWhValue = 0;
        #endregion

        #region constructors

        public CEa()
        {
        }

        public CEa(string kwh)
        {
            // Convert.ToUInt64 reads the text as whole kWh with the current culture: "12" becomes
            // 12000 Wh, null gives 0, and text with a fraction throws.
            m_wh = Convert.ToUInt64(kwh) * 1000;
        }

        public CEa(UInt64 wh)
        {
            m_wh = wh;
        }

        #endregion

        #region properties

        [DataMember]
        public UInt64 Wh
        {
            get { return m_wh; }
            set { m_wh = value; }
        }

        public double kWh
        {
            get { return (double)m_wh / 1000.0; }
        }

        public override string DefaultUnit
        {
            get
            {
                return "Wh";
            }
        }

        public override string Value
        {
            get { return Wh.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Wh.ToString(format, provider);
        }

        #endregion
    }
}
