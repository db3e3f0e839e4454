/*
 * Holds a number in the unit var and derives a kvar reading from it. Value prints the stored
 * number with the invariant culture, while ToFormattedString uses the caller's format and
 * provider.
 */
namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContractAttribute()]
    public class CQ : CValue, IQ
    {
        protected double m_var;

        public Double kvar
        {
            get
            {
                // Divides by 1000, so 2500 var reads as 2.5 kvar. kvar has no setter and no
                // DataMember attribute, so only var is serialized.
                return this.@var / 1000.0d;
            }
        }

        [DataMemberAttribute()]
        public Double var
        {
            get
            {
                return this.m_var;
            }
            set
            {
                this.m_var = value;
            }
        }

        public CQ()
        {
        }

        /// <param name="Var"></param>
        public CQ(string Var)
        {
            // Parses with the invariant culture and throws if the text is not a number; a null
            // string gives 0.
            this.m_var = System.Convert.ToDouble(Var, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <param name="Var"></param>
        public CQ(double Var)
        {
            this.m_var = Var;
        }

        public override string DefaultUnit
        {
            get
            {
                return "var";
            }
        }

        public override String Value
        {
            // The invariant culture keeps '.' as the decimal separator, so 1234.5 prints as
            // "1234.5" whatever the machine's culture.
            get { return this.m_var.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.m_var.ToString(format, provider);
        }
    }
}
