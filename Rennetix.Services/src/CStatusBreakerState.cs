/*
 * Wraps one StatusBreakerState value as a serializable CValue. Unlike the other value classes
 * above, ToFormattedString forwards its format and provider to the state's own ToString overload,
 * while Value uses the plain ToString.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.States;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatusBreakerState :CValue , IStatusBreakerState 
    {
        #region Variable
        private StatusBreakerState m_breakerstate;
        #endregion
        #region Constructor
        public CStatusBreakerState()
        {
        }
        public CStatusBreakerState(StatusBreakerState breakerstate)
        {
            m_breakerstate = breakerstate;
        }
        #endregion
        #region Data member
        [DataMember]
        public StatusBreakerState StatusBreakerState
        {
            get { return m_breakerstate; }
            set { m_breakerstate = value; }
        }
        #endregion

        #region Implementation of ICoreValue
        public  override string Value
        {
            get { return m_breakerstate.ToString(); }
        }
        public  override string DefaultUnit
        {
            get { return string.Empty; }
        }
        public  override string ToFormattedString(string format, IFormatProvider provider)
        {
            // So the text here can differ from Value when a format is given. The unit stays empty
            // either way.
            return m_breakerstate.ToString(format, provider);
        }
        #endregion
    }
}
