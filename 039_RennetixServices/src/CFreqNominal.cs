using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// NomialFreqency class. Represent svc id 'F' 
    /// </summary>
    [DataContract]
    public class CFreqNominal : CValue, IFreqNominal
    {
        /// <summary>
        /// Enum value for this service; Value gives its name and ToFormattedString passes the
        /// format on to the enum.
        /// </summary>
        private NominalB30Frequency m_nominalFreq;

        public CFreqNominal() { }

        public CFreqNominal(NominalB30Frequency nominalFreq)
        {
            m_nominalFreq = nominalFreq;
        }

        [DataMember]
        public NominalB30Frequency NominalFrequency
        {
            get { return m_nominalFreq; }
            set { m_nominalFreq = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get { return m_nominalFreq.ToString(); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Passes the format to the enum's ToString, so a format such as "D" gives the numeric
            // value instead of the name.
            return m_nominalFreq.ToString(format, provider);
        }
        #endregion
    }
}
