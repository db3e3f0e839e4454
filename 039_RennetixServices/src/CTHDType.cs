/*
 * Holds one THDType value for data-contract transfer; the parameterless constructor leaves the
 * type's default. Value uses its parameterless ToString and ToFormattedString passes format and
 * provider through, with an empty DefaultUnit.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.Statistic;


namespace Rennetix.Services
{
    [DataContract]
    public class CTHDType: CValue, ITHDType
    {
        public CTHDType()
        {}

        public CTHDType(THDType thdType)
        {
            m_thdType = thdType;
        }


       [DataMember]
        public THDType THDType
        {
            get { return m_thdType; }
            set { m_thdType = value; }
        }
        /// <summary>
        /// DataMember sits on the property, so serialisation reads and writes this field through
        /// its getter and setter.
        /// </summary>
        THDType m_thdType;

        public override string Value
        {
            get
            {
                return m_thdType.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_thdType.ToString(format, provider);
        }
    }
}
