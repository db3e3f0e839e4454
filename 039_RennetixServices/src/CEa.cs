/*
 * Keeps active energy as whole watt-hours in a ulong and presents it in kilowatt-hours.
 * Constructors take either Wh directly or an integer kWh string that is scaled up. kWh, Value and
 * ToFormattedString all derive from the stored Wh.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEa : CValue, IEa
    {
        private ulong m_wh;
        /// <summary>
        /// Stored alongside the reading but not used by any conversion here; it defaults to zero.
        /// </summary>
        private ulong m_maxWhValue = 0;

        [DataMember]
        public ulong MaxWhValue
        {
            get { return m_maxWhValue; }
            set { m_maxWhValue = value; }
        }

        #region Constructeur
        public CEa() : base()
        {
        }

        public CEa(string kwh)
        {
            // Multiplies integer kWh text by 1000, so "3" gives 3000 Wh. Decimal text throws a
            // FormatException.
            m_wh = Convert.ToUInt64(kwh) * 1000;
        }

        public CEa(ulong wh)
        {
            m_wh = wh;
        }
        #endregion

        #region Gestion des propriétés
        [DataMember]
        public ulong Wh
        {
            get { return m_wh; }
            set { m_wh = value; }
        }
        #endregion

        #region Implementation de IEa

        public double kWh
        {
            // Divides by 1000.0 to keep fractions, so 1500 Wh gives 1.5.
            get { return m_wh / 1000.0; }
        }

        #endregion

        #region Implementation de IValue

        public override string DefaultUnit
        {
            get { return "kWh"; }
        }

        public override string Value
        {
            get { return this.kWh.ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.kWh.ToString(format, provider);
        }
        #endregion
    }
}
