/*
 * Holds a percentage as a double and exposes it through CValue with "%" as its unit. Value always
 * uses the invariant culture, so 12.5 reads "12.5" on every machine. ToFormattedString uses the
 * caller's format and provider, so "F1" with a French culture gives "12,5".
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CPercentage : CValue, IPercentage
    {
        protected double m_Percentage;

        #region IValue Implementation
        public override string Value
        {
            get { return Percentage.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return "%"; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Percentage.ToString(format, provider);
        }
        #endregion IValue Implementation

        #region Constructor
        public CPercentage() { }
        public CPercentage(double percentage)
        {
            m_Percentage = percentage;
        }

        #endregion Constructor
        #region data members

        /// <summary>
        /// Only this property is serialized; it reads and writes m_Percentage directly.
        /// </summary>
        [DataMember]
        public double Percentage
        {
            get { return m_Percentage; }
            set { m_Percentage = value; }
        }
        #endregion data members
    }
}
