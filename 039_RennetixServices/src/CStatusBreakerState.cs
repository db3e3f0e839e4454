/*
 * Holds one StatusBreakerState value for data-contract transfer; the parameterless constructor
 * leaves the type's default. Value uses its parameterless ToString, while ToFormattedString passes
 * format and provider through to its ToString(format, provider) overload.
 */
using Rennetix.Services.States;
using System;
using System.Runtime.Serialization;



namespace Rennetix.Services
{
    [DataContract]
    public class CStatusBreakerState : CValue, IStatusBreakerState
    {
        public CStatusBreakerState()
        { }

        public CStatusBreakerState(StatusBreakerState breakerstate)
        {
            m_breakerstate = breakerstate;
        }



        StatusBreakerState m_breakerstate;
        [DataMember]
        public StatusBreakerState StatusBreakerState
        {
            get { return m_breakerstate; }
            set { m_breakerstate = value; }
        }

       

        public override string Value
        {
            get
            {
                return m_breakerstate.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Unlike the list and state types nearby, the caller's format reaches the stored value
        /// here instead of being ignored.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_breakerstate.ToString(format, provider);
        }

    }
}
