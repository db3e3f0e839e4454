using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Time including in minutes.
    /// </summary>
    [DataContract]
    public class CMinutes : CValue, IMinutes
    {

        /// <summary>
        /// Minutes are a double, so fractions are allowed, for example 1.5 for ninety seconds.
        /// </summary>
        private double m_Minutes = 0;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CMinutes()
        {
            m_Minutes = 0;
        }

        /// <summary>
        /// Final constructor.
        /// </summary>
        /// <param name="minutes">Time in minutes.</param>
        public CMinutes(double minutes)
        {
            m_Minutes = minutes;
        }

        /// <summary>
        /// Gets string value.
        /// </summary>
        public override string Value
        {
            // This uses the current culture, so 1.5 may read "1,5" on some systems.
            // ToFormattedString returns the same text.
            get { return Minutes.ToString(); }
        }

        /// <summary>
        /// Get default unit string.
        /// </summary>
        public override string DefaultUnit
        {
            get { return "Minutes"; }
        }

        /// <summary>
        /// Get formtted string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Get/set minutes.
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
    }
}
