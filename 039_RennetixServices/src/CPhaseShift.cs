using System;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CPhaseShift: CValue, IPhaseShift 
    {
        private double m_Degree;

        public CPhaseShift() { }
        /// <summary>
        /// Parses with the invariant culture, so "12.5" is read the same whatever the
        /// locale; invalid text throws FormatException.
        /// </summary>
        public CPhaseShift(string phase) { m_Degree = Convert.ToDouble(phase, CultureInfo.InvariantCulture); }
        public CPhaseShift(double phase) { m_Degree = phase; }

        /// <summary>
        /// Gets or Sets PhaseShift in degree
        /// </summary>
        [DataMember]
        public double Degree
        {
            get { return m_Degree; }
            set { m_Degree = value; }
        }

        #region IValue members
        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Invariant culture always writes a dot, so 12.5 degrees gives "12.5".
            get { return Degree.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The caller's format applies here, so "F1" with a French culture gives "12,5".
            return Degree.ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get { return "°"; }
        }
        #endregion
    }
    
}
