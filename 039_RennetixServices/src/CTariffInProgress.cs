/*
 * Serializable value reporting how many tariffs exist and which one is current, both starting at
 * 0. The two numbers are plain settable fields with no range check, so nothing keeps the current
 * number within the count. Value is always the empty string, which ToFormattedString returns, so
 * neither number appears in any text form.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CTariffInProgress : CValue, ITariffInProgress
    {
        private int m_TariffCount;
        private int m_TariffInProgress;

        public CTariffInProgress()
        {
            m_TariffCount = 0;
            m_TariffInProgress = 0;
        }

        #region ITariffInProgress Members

        [DataMember]
        public int TariffCount
        {
            get
            { 
                return m_TariffCount; 
            }
            set
            {
                m_TariffCount = value; 
            }
        }
        /// <summary>
        /// Reads and writes m_TariffInProgress, the field behind the current tariff number.
        /// </summary>
        [DataMember]
        public int CurrentTariffNumber
        {
            get
            { 
                return m_TariffInProgress; 
            }
            set
            { 
                m_TariffInProgress = value;
            }
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            get
            {
                string sResult = string.Empty;
                return sResult.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit { get { return string.Empty; } }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        #endregion
    }
}
