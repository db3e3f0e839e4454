using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    ///Minutes class, represent the svc id 'm'
    /// </summary>
    [DataContract]
    public class CMinutes : CValue, IMinutes
    {
        /// <summary>
        /// Held as a double so fractional minutes such as 1.5 survive the round trip.
        /// </summary>
        double m_Minutes = 0;

        public CMinutes()
        {
            m_Minutes = 0;
        }

        public CMinutes(double minutes)
        {
            m_Minutes = minutes;
        }

        /// <summary>
        /// Gets or sets the value of Minutes
        /// </summary>
        [DataMember]
        public double Minutes
        {
            get
            {
                return m_Minutes;
            }

            set
            {
                m_Minutes = value;
            }
        }
        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Uses the current culture, so 1.5 may appear as "1,5" on some clients.
            get { return Minutes.ToString(); }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            get { return "Minutes"; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored; the text is always Value.
            return this.Value;
        }
        #endregion
    }
}
