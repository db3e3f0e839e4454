using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Wraps a phase rotation enum so it can travel as a value; the default constructor leaves the
    /// enum's zero value.
    /// </summary>
    [DataContract]
    public class CPhaseRotation : CValue, IPhaseRotation
    {
        private PhaseRotation m_phaseRotaion;

        public CPhaseRotation() { }

        public CPhaseRotation(PhaseRotation phaseRotaion)
        {
            m_phaseRotaion = phaseRotaion;
        }

        [DataMember]
        public PhaseRotation PhaseRotation
        {
            get { return m_phaseRotaion; }
            set { m_phaseRotaion = value; }
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            get { return m_phaseRotaion.ToString(); }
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
            // Passes the format to the enum's ToString; "D" gives the number, "G" the name.
            return m_phaseRotaion.ToString(format, provider);
        }
        #endregion
    }
}
