using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Class used to represent impulse counters as managed by den2500c8 module
    /// </summary>
    [DataContract]
    public class CImpulseCountersMgr : CValue, IImpulseCounters
    {
        /// <summary>
        /// The default constructor creates an empty list; the other constructor keeps the caller's
        /// list as given.
        /// </summary>
        private List<CImpulseCounter> m_ImpulseCounters;

        public CImpulseCountersMgr()
        {
            m_ImpulseCounters = new List<CImpulseCounter>();
        }

        public CImpulseCountersMgr(List<CImpulseCounter> impulseCounters)
        {
            m_ImpulseCounters = impulseCounters;
        }

        [DataMember]
        public List<CImpulseCounter> ImpulseCounters
        {
            get { return m_ImpulseCounters; }
            set { m_ImpulseCounters = value; }
        }

        /// <summary>
        /// Gets a value representing the default unit for the current value.
        /// </summary>
        public override string DefaultUnit
        {
            // A single space rather than an empty string is returned as the unit.
            get { return " "; }
        }

        /// <summary>
        /// Gets a string representing the formatted value based upon a specified format and a format provider.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format is ignored; the text is always Value.
            return Value;
        }

        #region IValue members

        /// <summary>
        /// Gets a value representing the current value.
        /// </summary>
        public override string Value
        {
            // Gives the list's type name, not the counters themselves.
            get { return m_ImpulseCounters.ToString(); }
        }
        #endregion
    }
}
