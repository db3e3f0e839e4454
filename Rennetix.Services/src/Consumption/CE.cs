/*
 * Holds an energy reading as a float and exposes it through the CValue members: a serializable
 * Energy property, an invariant-culture Value string, a fixed unit label and caller-formatted
 * text.
 */
namespace Rennetix.Services.Consumption
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    [DataContract]
    public class CE : CValue, IE
    {
        public CE():base()
        {

        }

        public CE(string energy)
        {
            // Convert.ToSingle parses with the invariant culture and gives 0 for null.
            this.m_energy = Convert.ToSingle(energy, CultureInfo.InvariantCulture);
        }

        public CE(float energy)
        {
            this.m_energy = energy;
        }

        private float m_energy;
        [DataMember]
        public float Energy
        {
            get
            {
                return this.m_energy;
            }
            set
            {
                this.m_energy = value;
            }
        }

        public override string DefaultUnit
        {
            // One fixed label naming three units; it does not change with the kind of energy
            // stored.
            get { return "Wh/varh/vah"; }
        }

        public override string Value
        {
            // Invariant formatting keeps a dot decimal separator, e.g. 1234.5 reads "1234.5".
            get { return this.Energy.ToString(CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Energy.ToString(format, provider);
        }
    }
}
