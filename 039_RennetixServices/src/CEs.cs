/*
 * Keeps apparent energy as whole VAh in a ulong and presents it in kVAh. Value and
 * ToFormattedString both work from the kVAh figure derived from the stored VAh.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEs : CValue, IEs
    {
        private ulong m_vah;
        /// <summary>
        /// Defaults to zero and takes no part in the conversions.
        /// </summary>
        private ulong m_maxVAhValue = 0;

        [DataMember]
        public ulong MaxVAhValue
        {
            get { return m_maxVAhValue; }
            set { m_maxVAhValue = value; }
        }

        #region Constructeur
        public CEs() : base()
        {
        }

        public CEs(string vah)
        {
            // Unlike CEa and CEr, the text is read as VAh with no scaling, so "3" gives 3 VAh and
            // a kVAh of 0.003. Decimal text throws.
            m_vah = Convert.ToUInt64(vah);
        }

        public CEs(ulong vah)
        {
            m_vah = vah;
        }
        #endregion

        #region Gestion des propriétés
        [DataMember]
        public ulong VAh
        {
            get { return m_vah; }
            set { m_vah = value; }
        }
        #endregion

        #region Implementation de IEs

        public double kVAh
        {
            // Divides by 1000.0, so 1500 VAh gives 1.5.
            get { return m_vah / 1000.0; }
        }

        #endregion

        #region Implementation de IValue

        public override string DefaultUnit
        {
            get { return "kVAh"; }
        }

        public override string Value
        {
            get { return this.kVAh.ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.kVAh.ToString(format, provider);
        }
        #endregion
    }
}
