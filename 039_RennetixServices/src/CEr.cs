/*
 * Keeps reactive energy as whole varh in a ulong and presents it in kvarh, following the same
 * pattern as CEa. The string constructor scales integer kvarh text by 1000, while the ulong
 * constructor and the Varh setter take varh directly. Every displayed value is derived from the
 * stored varh.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEr : CValue, IEr
    {
        private ulong m_varh;
        private ulong m_maxVarhValue = 0;

        /// <summary>
        /// For Max value of Reactive Energy in Multi Index.
        /// </summary>
        [DataMember]
        public ulong MaxVarhValue
        {
            get { return m_maxVarhValue; }
            set { m_maxVarhValue = value; }
        }

        #region Constructeur
        public CEr() : base()
        {
        }

        /// <summary>
        /// Integer kvarh string scaled to varh, e.g. "3" gives 3000 varh. Decimal input throws, and
        /// very large values wrap silently.
        /// </summary>
        public CEr(string kvarh)
        {
            m_varh = Convert.ToUInt64(kvarh) * 1000;
        }

        public CEr(ulong varh)
        {
            m_varh = varh;
        }
        #endregion

        #region Gestion des propriétés
        [DataMember]
        public ulong Varh
        {
            get { return m_varh; }
            set { m_varh = value; }
        }
        #endregion

        #region Implementation de IEr

        public double kVarh
        {
            // Divides by 1000.0 so fractions survive, so 2500 varh gives 2.5.
            get { return m_varh / 1000.0; }
        }

        #endregion

        #region Implementation de IValue

        public override string DefaultUnit
        {
            get { return "kVarh"; }
        }

        public override string Value
        {
            // The invariant culture keeps the point separator, so 2500 varh reads "2.5".
            get { return this.kVarh.ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // Format and provider come from the caller; for example, "F3" with the invariant
            // culture gives "2.500".
            return this.kVarh.ToString(format, provider);
        }
        #endregion
    }
}
