/*
 * Stores one energy reading as a single-precision float and exposes it through the CValue text
 * interface. The string constructor parses invariant-culture text, Value writes it back the same
 * way, and ToFormattedString leaves the format and culture to the caller.
 */
using System;


using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;


namespace Rennetix.Services
{
    [DataContract]
    public class CE : CValue, IE
    {
        private float m_energy;

        #region Constructeur
        public CE() : base()
        {
        }

        public CE(string energy)
        {
            // Parses with the invariant culture, so the decimal separator in the text must be a point,
            // whatever the local settings.
            m_energy = Convert.ToSingle(energy, CultureInfo.InvariantCulture);
        }

        public CE(float energy)
        {
            m_energy = energy;
        }
        #endregion

        #region Gestion des propriétés
        [DataMember]
        public float Energy
        {
            get { return m_energy; }
            set { m_energy = value; }
        }
        #endregion

        #region Implementation de IValue

        public override string DefaultUnit
        {
            get { return "Wh/varh/vah"; }
        }

        public override string Value
        {
            // Invariant output keeps a point as the separator, so 12.5f gives "12.5" on any
            // machine.
            get { return this.Energy.ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            // The caller controls the layout; for example, "F2" with the invariant culture turns
            // 12.5f into "12.50".
            return this.Energy.ToString(format, provider);
        }
        #endregion
    }
}
